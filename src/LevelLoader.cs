/*
 * At Awake, spawns at the world origin the level prefab picked by the saved one-based
 * Selected_level value, which defaults to the first entry.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public Transform[] levelsArray;

    public GameObject[] p_PosiblePositions;

    public GameObject Player;
    // Use this for initialization
    void Awake()
    {
        Instantiate(levelsArray[PlayerPrefs.GetInt("Selected_level", 1) - 1], new Vector3(0, 0, 0), Quaternion.identity);
    }

    void Start()
    {
        
    }
}
