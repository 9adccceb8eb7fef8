/*
 * Scenario tests of the gameplay scene, built on GameTest helpers. Each test seeds PlayerPrefs,
 * loads the scene or a level, and drives it with scripted steps: taps on gameplaycontroller
 * methods, trigger enters and exits, and waits in seconds. It then checks which objects are shown,
 * label texts, stored prefs, Time.timeScale and counts of printed lines such as sounds, ads and
 * scene loads. The timed steps pin the delays the scripts use, for example that LevelComplete
 * appears between 1.9 and 2.1 seconds after a win.
 */
using System.Linq;
using Platformer;
using SWS;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void Level_start_shows_the_objective_and_the_chosen_gear()
    {
        PlayerPrefs.SetInt("SelectedLevelNum", 2);
        PlayerPrefs.SetInt("SelectedPlayer", 1);
        PlayerPrefs.SetInt("SelectedSword", 2);
        Load("GamePlay");
        // SelectedLevelNum 2 shows "Level 3", so the stored level number is zero-based while the
        // text counts from one.
        Assert.Equal("Level 3: reach the end", Label("Objective"));
        Assert.Equal(new[] { true, true, false }, Shown("ObjectiveDlg", "CutSceneAssets", "Camera"));
        // The objective dialog pauses the game until CloseObjective sets timeScale back to 1.
        Assert.True(Time.timeScale < 0.001f);
        Play("tap gameplaycontroller.CloseObjective");
        Assert.False(Shown("ObjectiveDlg"));
        Assert.Equal(1f, Time.timeScale);
        // SelectedPlayer 1 shows Costume2 and SelectedSword 2 shows Sword3, so both gear indexes
        // are zero-based.
        Assert.Equal(new[] { false, true, false, true, true, false }, Shown("Costume1", "Costume2", "Sword2", "Sword3", "Shield1", "Shield2"));
        Assert.Equal(30f, Obj("Camera").GetComponent<Camera>().farClipPlane);
    }

    [Fact]
    public void Level_start_after_the_cut_scene_places_the_player_and_spawns_by_mode()
    {
        PlayerPrefs.SetInt("Deaths", 2);
        Level(1);
        Assert.Equal(new Vector3(0, 0, 10), Obj("Player").transform.position);
        // With Deaths at 2, three hearts remain, so Heart3 is shown and Heart4 is hidden. Level(1)
        // brings in the objects numbered 2: Level2(Clone), Light2 and Sky2.
        Assert.Equal(new[] { true, true, true, false, true, true, false }, Shown("Level2(Clone)", "Light2", "Camera", "CutSceneAssets", "Timer", "Heart3", "Heart4"));
        Assert.Equal("Sky2", RenderSettings.skybox.name);
        Play("tap gameplaycontroller.SetLevelTimer");
        Assert.Equal("90", Label("TimerText"));
        // Mode 1 spawns no level prefab and no timer.
        PlayerPrefs.SetInt("Mode", 1);
        Load("GamePlay");
        Assert.Null(Obj("Level2(Clone)"));
        Assert.False(Shown("Timer"));
    }

    [Fact]
    public void Cut_scene_wakes_the_dragon_runs_it_and_skips_to_play()
    {
        Load("GamePlay");
        Play("tap gameplaycontroller.CloseObjective", "enter CutSceneTrigger Pickup");
        GameObject dragon = Obj("Dragon");
        Animator animator = dragon.GetComponent<Animator>();
        Assert.True(animator.enabled);
        Play("enter CutSceneTrigger ActionNinja", "wait 0.5");
        Assert.True(dragon.GetComponent<splineMove>().enabled);
        Assert.True(animator.GetBool("IsWalking"));
        Play("wait 3");
        Assert.Equal(new[] { false, true, false }, new[] { "IsWalking", "IsRunning", "IsFlying" }.Select(animator.GetBool));
        Assert.Equal(20f, dragon.GetComponent<splineMove>().speed);
        Play("wait 6");
        Assert.True(animator.GetBool("IsFlying"));
        Assert.True(dragon.transform.position.z > 100);
        Play("enter CutSceneTrigger CutSceneEnemy", "wait 2.9");
        Assert.True(Shown("CutSceneAssets"));
        Play("wait 0.2");
        Assert.Equal(new[] { false, true }, Shown("CutSceneAssets", "Camera"));
        Assert.Equal(1, Pref("CutScene"));
    }

    [Fact]
    public void Checkpoint_counts_once_and_the_reload_starts_there()
    {
        Level(1);
        // The second exit and the exit after 5.1 seconds add nothing, so CheckPoint stays at 1.
        Play("exit CheckPoint1 Player", "exit CheckPoint1 Player", "wait 5.1", "exit CheckPoint1 Player");
        Assert.Equal(1, Pref("CheckPoint"));
        Load("GamePlay");
        // After the reload, the player stands at the checkpoint, facing yaw 90, and the used
        // checkpoint is hidden.
        Assert.Equal(new Vector3(10, 0, 10), Obj("Player").transform.position);
        Assert.Equal(90f, Obj("Player").GetComponent<CharacterMotor>().Angle);
        Assert.False(Shown("CheckPoint1"));
    }

    [Fact]
    public void Coin_pays_five_plays_its_sound_and_disappears()
    {
        PlayerPrefs.SetInt("Coinss", 20);
        Level();
        // The short wait lets the coin play its sound before it is removed. The 20 coins stored
        // under "Coinss" plus 5 give 25.
        Play("enter Coin Player", "wait 0.02");
        Assert.Equal(25, Coins);
        Assert.Equal("25", Label("Coins"));
        Assert.Equal(1, Printed("Play coin"));
        Assert.Null(Obj("Coin"));
    }

    [Fact]
    public void Each_death_costs_a_heart_and_the_fifth_fails_the_level_once()
    {
        Level();
        // Each death up to the fourth removes one heart, so after 4 deaths one of the five hearts
        // remains.
        for (int deaths = 1; deaths < 5; deaths++)
        {
            Play("tap gameplaycontroller.LoadAfterDeath", "tap gameplaycontroller.CloseObjective");
            Assert.Equal(deaths, Pref("Deaths"));
            Assert.Equal(5 - deaths, Enumerable.Range(1, 5).Count(h => Shown("Heart" + h)));
        }
        // The fifth death fails the level after about 2 seconds. The extra tap repeats neither the
        // fail sound nor the ad, and the GamePlay load count stays at five.
        Play("tap gameplaycontroller.LoadAfterDeath", "wait 2.1", "tap gameplaycontroller.LoadAfterDeath", "wait 2.1");
        Assert.True(Shown("LevelFailed"));
        Assert.Equal(1, Printed("Play fail"));
        Assert.Equal(1, Printed("Ad shown"));
        Assert.Equal(5, Printed("Scene GamePlay"));
    }

    [Fact]
    public void Winning_pays_100_and_unlocks_the_next_level_with_the_rate_prompt()
    {
        PlayerPrefs.SetInt("unlockLevel", 1);
        Level(1);
        Play("enter MissionWin Player");
        // On a win, the player's body becomes kinematic and 100 coins are paid at once, before the
        // dialog appears.
        Assert.True(Obj("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100, Coins);
        Play("wait 1.9");
        Assert.False(Shown("LevelComplete"));
        Play("wait 0.2");
        Assert.Equal(new[] { true, true }, Shown("LevelComplete", "RateDialog"));
        Assert.Equal(1, Printed("Play success"));
        // Winning Level(1) with unlockLevel 1 raises it to 2 and shows the rate prompt.
        Assert.Equal(2, Pref("unlockLevel"));
    }

    [Fact]
    public void Winning_the_first_level_a_replay_or_after_rating_shows_no_prompt_and_unlocks_nothing()
    {
        PlayerPrefs.SetInt("unlockLevel", 2);
        // Two cases are checked: the first level unrated, and level 1 after rating. Neither shows
        // RateDialog or raises unlockLevel.
        foreach ((int level, int rated) in new[] { (0, 0), (1, 1) })
        {
            PlayerPrefs.SetInt("rateDone", rated);
            Level(level);
            Play("enter MissionWin Player", "wait 2.1");
            Assert.Equal(new[] { true, false }, Shown("LevelComplete", "RateDialog"));
        }
        Assert.Equal(2, Pref("unlockLevel"));
    }

    [Fact]
    public void Level_dialogs_pause_fail_restart_advance_and_leave()
    {
        PlayerPrefs.SetInt("Deaths", 3);
        Level(3);
        Play("tap gameplaycontroller.LevelPause");
        Assert.True(Shown("LevelPause"));
        Assert.True(Time.timeScale < 0.001f);
        Play("tap gameplaycontroller.ResumeLevel");
        Assert.False(Shown("LevelPause"));
        Play("tap gameplaycontroller.LevelFailed", "wait 2.1");
        Assert.True(Shown("LevelFailed"));
        Play("tap gameplaycontroller.RestartLevel");
        // RestartLevel clears the 3 stored deaths and hides the failure dialog.
        Assert.Equal((0, false), (Pref("Deaths"), Shown("LevelFailed")));
        Play("tap gameplaycontroller.NextLevelClick", "tap gameplaycontroller.NextLevelClick");
        // Two NextLevelClick taps from level 3 leave SelectedLevelNum at 4.
        Assert.Equal(4, Pref("SelectedLevelNum"));
        Assert.Equal(3, Printed("Scene Gameplay"));
        Play("tap gameplaycontroller.GotoMainMenu");
        Assert.NotNull(Find<MainMenuHandler>());
    }

    [Fact]
    public void Rating_lights_stars_stores_it_and_closing_resets_it()
    {
        Level();
        UnityEngine.UI.Image[] stars = Find<gameplaycontroller>().starsActive;
        Play("tap gameplaycontroller.RateUs 4");
        // RateUs 4 lights the first four stars, marks rateDone and opens the store page once.
        Assert.Equal(new[] { true, true, true, true, false }, stars.Select(s => s.gameObject.activeSelf));
        Assert.Equal(1, Pref("rateDone"));
        Assert.Equal(1, Printed("OpenURL market://details?id=com.example.platformer"));
        Play("tap gameplaycontroller.RateUs 5");
        Assert.All(stars, s => Assert.True(s.gameObject.activeSelf));
        Play("tap gameplaycontroller.CloseRate");
        // CloseRate clears rateDone and hides the dialog.
        Assert.Equal((0, false), (Pref("rateDone"), Shown("RateDialog")));
    }
}
