using UnityEngine;

/// <summary>
/// Reports scores to the game service's leaderboards.
/// </summary>
public class PlayGamesScript : MonoBehaviour
{
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success =>
        {
            Debug.Log(success ? "Score reported" : "Score not reported");
        });
    }
}
