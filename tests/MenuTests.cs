/*
 * Covers the splash, main menu, sound, stores, level select and promo features, starting from the
 * first scene and loading MainMenu or InventoryScene as a test needs. Results are read from
 * PlayerPrefs, object visibility, labels and the captured console output, where URL opening,
 * leaderboard reports, ads and downloads leave lines to count. Paid paths set Billing.Store.paid
 * before loading, and the promo tests change Application.identifier, internet reachability and
 * download addresses to steer which content appears or fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Platformer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Tap_to_continue_loads_the_main_menu_once()
    {
        // Tapping twice before a frame runs must still load the main menu only once, as the single
        // printed scene line shows.
        TapToContinue tap = Find<TapToContinue>();
        tap.TapTo_Cont();
        tap.TapTo_Cont();
        Engine.Frame();
        Assert.NotNull(Find<MainMenuHandler>());
        Assert.Equal(1, Printed("Scene MainMenu"));
    }

    [Fact]
    public void Sound_plays_clips_by_id_stores_its_status_and_survives_loads()
    {
        // Taken in the first scene and compared after loading MainMenu, showing the same instance
        // carries over.
        SoundManager sound = Find<SoundManager>();
        Load("MainMenu");
        Assert.Same(sound, Find<SoundManager>());
        AudioSource source = sound.SoundAudioSource;
        // Ids 0, 1, 2 and 4 map to named clips; a short wait lets playback start before isPlaying
        // is checked.
        foreach ((int id, string clip) in new[] { (0, "click"), (1, "success"), (2, "fail"), (4, "coin") })
        {
            Play("tap SoundManager.PlaySound " + id, "wait 0.02");
            Assert.Equal(clip, source.clip.name);
            Assert.True(source.isPlaying);
        }
        // Ids 3 and 5 leave the source not playing.
        Play("tap SoundManager.PlaySound 3");
        Assert.False(source.isPlaying);
        Play("tap SoundManager.PlaySound 5");
        Assert.False(source.isPlaying);
        // Stopping stores 1 for each status and starting sound stores 0, so 1 means off.
        Play("tap SoundManager.StopMusic", "tap SoundManager.StopSound");
        Assert.Equal((1, 1), (Pref("MusicStatus"), Pref("SoundStatus")));
        Play("tap SoundManager.StartSound");
        Assert.Equal(0, Pref("SoundStatus"));
    }

    [Fact]
    public void First_launch_gives_20_coins_once_and_reports_the_balance()
    {
        // The first MainMenu load grants 20 coins and reports them once; after storing 7 and
        // reloading, the label shows 7, so no second grant is added.
        Load("MainMenu");
        Assert.Equal(20, Coins);
        Assert.Equal("20", Label("Coins"));
        Assert.Equal(1, Printed("Leaderboard YOUR_LEADERBOARD_ID: score 20"));
        PlayerPrefs.SetInt("Coinss", 7);
        Load("MainMenu");
        Assert.Equal("7", Label("Coins"));
    }

    [Fact]
    public void Main_menu_stays_hidden_for_seven_seconds()
    {
        Load("MainMenu");
        // 6.9 and 7.1 seconds bracket the seven second delay.
        Play("wait 6.9");
        Assert.False(Shown("MainMenu"));
        Play("wait 0.2");
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void Level_select_opens_unlocked_levels_and_stores_the_choices()
    {
        // unlockLevel 1 opens levels at indices 0 and 1, leaving the last three locked, as both
        // the buttons and the lock images show.
        PlayerPrefs.SetInt("unlockLevel", 1);
        Load("MainMenu");
        MainMenuHandler menu = Find<MainMenuHandler>();
        Play("tap MainMenuHandler.ShowModeSelection");
        Assert.Equal(new[] { false, true }, Shown("MainMenu", "ModeSelection"));
        Assert.Equal(new[] { true, true, false, false, false }, menu.Levels.Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal(new[] { false, false, true, true, true }, menu.lockImg.Select(l => l.gameObject.activeSelf));
        Play("tap MainMenuHandler.SelectLevel 1");
        // Selecting index 1 ticks only that level and stores it.
        Assert.Equal(new[] { false, true, false, false, false }, menu.TickImgs.Select(t => t.gameObject.activeSelf));
        Assert.Equal(1, Pref("SelectedLevelNum"));
        Play("tap MainMenuHandler.NextLevelClick");
        Assert.Equal(new[] { false, true }, Shown("Level1", "Level2"));
        Play("tap MainMenuHandler.PrevLevelClick");
        Assert.Equal(new[] { true, false }, Shown("Level1", "Level2"));
        Play("tap MainMenuHandler.SelectedMode 1");
        Assert.Equal(1, Pref("Mode"));
        Play("tap MainMenuHandler.ShowMainMneu");
        Assert.Equal(new[] { true, false }, Shown("MainMenu", "ModeSelection"));
        Play("tap MainMenuHandler.GoToGamePlay");
        Assert.NotNull(Find<VehicleSelction>());
    }

    [Fact]
    public void Level_paging_stops_at_the_first_and_last_level()
    {
        Load("MainMenu");
        // Previous on the first page does nothing; five nexts are enough to reach the last page,
        // where further taps stay put.
        Play("tap MainMenuHandler.ShowModeSelection", "tap MainMenuHandler.PrevLevelClick");
        Assert.True(Shown("Level1"));
        for (int i = 0; i < 5; i++)
        {
            Play("tap MainMenuHandler.NextLevelClick");
        }
        Assert.Equal(new[] { false, true }, Shown("Level4", "Level5"));
    }

    [Fact]
    public void Settings_switch_the_music_and_set_its_volume()
    {
        Load("MainMenu");
        Play("tap MainMenuHandler.ShowSettings");
        Assert.True(Shown("Settings"));
        // Each SoundClick toggles the Music object and swaps the True and False markers.
        Play("tap MainMenuHandler.SoundClick");
        Assert.Equal(new[] { false, false, true }, Shown("Music", "True", "False"));
        Play("tap MainMenuHandler.SoundClick");
        Assert.Equal(new[] { true, true, false }, Shown("Music", "True", "False"));
        // The slider value goes straight to the Music AudioSource volume.
        Play("slide VolumeSlider 0.25");
        Assert.Equal(0.25f, Obj("Music").GetComponent<AudioSource>().volume);
        Play("tap MainMenuHandler.CloseSettings");
        Assert.False(Shown("Settings"));
    }

    [Fact]
    public void Paid_coin_packs_add_to_the_balance_in_both_stores()
    {
        Billing.Store.paid = true;
        Load("MainMenu");
        // Running total across both stores: each pack adds its face value, so each pass adds
        // 33400.
        int coins = Coins;
        foreach ((string scene, string store, string open, string close) in new[] { ("MainMenu", "MainMenuHandler", "OpenCoinsStore", "CloseCoinsStore"), ("InventoryScene", "VehicleSelction", "ShowStore", "CloseStore") })
        {
            Load(scene);
            Play("tap " + store + "." + open);
            Assert.True(Shown("Store"));
            foreach (int pack in new[] { 400, 1000, 2000, 5000, 10000, 15000 })
            {
                Play("tap " + store + ".Buy" + pack);
                Assert.Equal(coins += pack, Coins);
                Assert.Equal(coins.ToString(), Label("Coins"));
            }
            Play("tap " + store + "." + close);
            Assert.False(Shown("Store"));
        }
    }

    [Fact]
    public void Paid_remove_ads_hides_the_button_and_the_ads()
    {
        Billing.Store.paid = true;
        Load("MainMenu");
        // The purchase stores RemoveAds as 1 and hides its button, a reload keeps it hidden, and
        // PlayGame then prints no ad.
        Play("tap MainMenuHandler.RemoveAds");
        Assert.Equal(1, Pref("RemoveAds"));
        Assert.False(Obj("RemoveAdsButton").activeSelf);
        Load("MainMenu");
        Assert.False(Obj("RemoveAdsButton").activeSelf);
        Load("InventoryScene");
        Play("tap VehicleSelction.PlayGame");
        Assert.Equal(0, Printed("Ad shown"));
    }

    [Fact]
    public void Paid_unlock_opens_every_level()
    {
        Billing.Store.paid = true;
        Load("MainMenu");
        // unlockLevel 4 is the last index of the five levels, so every level opens and every lock
        // hides.
        Play("tap MainMenuHandler.PurchaseAllLevels");
        MainMenuHandler menu = Find<MainMenuHandler>();
        Assert.Equal((1, 4), (Pref("Buy_All_Levels"), Pref("unlockLevel")));
        Assert.All(menu.Levels, l => Assert.True(l.GetComponent<Button>().interactable));
        Assert.All(menu.lockImg, l => Assert.False(l.gameObject.activeSelf));
        Assert.False(Obj("UnlockAllLevelsButton").activeSelf);
    }

    [Fact]
    public void Unpaid_purchases_change_nothing()
    {
        Load("MainMenu");
        // Unpaid, the balance stays at the first-launch 20, both flags stay 0, both buttons stay
        // shown and level index 1 stays locked.
        Play("tap MainMenuHandler.Buy400", "tap MainMenuHandler.RemoveAds", "tap MainMenuHandler.PurchaseAllLevels");
        Assert.Equal((20, 0, 0), (Coins, Pref("RemoveAds"), Pref("Buy_All_Levels")));
        Assert.Equal("20", Label("Coins"));
        Assert.True(Obj("RemoveAdsButton").activeSelf);
        Assert.True(Obj("UnlockAllLevelsButton").activeSelf);
        Assert.False(Find<MainMenuHandler>().Levels[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void More_apps_and_rate_open_their_store_addresses()
    {
        Load("MainMenu");
        Play("tap MainMenuHandler.MoreApps", "tap MainMenuHandler.ShowRateUs");
        Assert.Equal(1, Printed("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
        Assert.Equal(1, Printed("OpenURL market://details?id=com.example.platformer"));
    }

    [Fact]
    public void Loading_bar_follows_the_load_and_fills_at_0_9()
    {
        Load("MainMenu");
        // Records the bar each frame until the gameplay controller exists, for at most five
        // frames; 0.3, 0.6 then 1 shows the bar jumps full once progress reaches 0.9.
        Play("tap MainMenuHandler.loadingscreen");
        Assert.True(Shown("LoadingScreen"));
        Slider bar = Find<MainMenuHandler>().slider1;
        List<float> seen = new List<float>();
        for (int frame = 0; frame < 5 && Find<gameplaycontroller>() == null; frame++)
        {
            Engine.Frame();
            seen.Add(bar.value);
        }
        Assert.Equal(new[] { 0.3f, 0.6f, 1f }, seen);
    }

    [Fact]
    public void Promo_popup_shows_the_link_and_image_for_this_app_once()
    {
        Load("MainMenu");
        // A short wait lets the popup appear; going to the store hides it and opens this app's
        // link once.
        Play("wait 0.1");
        Assert.True(Shown("ChartboostBg"));
        Play("tap ChartboostManager.GoToPlayStore");
        Assert.False(Shown("ChartboostBg"));
        Assert.Equal(1, Printed("OpenURL market://details?id=com.example.game1"));
        // A different identifier selects another image, compared byte for byte with a data file,
        // and another link.
        Application.identifier = "com.example.othergame";
        Load("MainMenu");
        Play("wait 0.1");
        Texture2D image = (Texture2D)Obj("ChartboostImage").GetComponent<RawImage>().texture;
        Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", "promo2.png")), image.data);
        // Closed and after a second it stays hidden, yet the store tap still opens that
        // identifier's link.
        Play("tap ChartboostManager.CloseChartBoost", "wait 1");
        Assert.False(Shown("ChartboostBg"));
        Play("tap ChartboostManager.GoToPlayStore");
        Assert.Equal(1, Printed("OpenURL market://details?id=com.example.game2"));
    }

    [Fact]
    public void Promo_popup_shows_nothing_for_a_failing_link_file_or_offline()
    {
        // One frame in place of Load's two, so serverlink is replaced after the scene starts but
        // before another frame runs.
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Find<ChartboostManager>().serverlink = "file:///nowhere/links.txt";
        Play("wait 1");
        Assert.Equal(1, Printed("Download failed"));
        Assert.False(Shown("ChartboostBg"));
        // Offline, the popup stays hidden even with the default link.
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("MainMenu");
        Play("wait 1");
        Assert.False(Shown("ChartboostBg"));
    }

    [Fact]
    public void Promo_icons_rotate_every_four_seconds_and_open_the_shown_link()
    {
        Load("MainMenu");
        Play("wait 0.1");
        Assert.True(Shown("IconObject"));
        // Each round checks only the expected icon shows, taps it and waits four seconds; the 1,
        // 2, 3, 1 cycle opens icon1 twice and icon3 once.
        foreach (int icon in new[] { 1, 2, 3, 1 })
        {
            Assert.Equal(Enumerable.Range(1, 3).Select(i => i == icon), Shown("Icon1", "Icon2", "Icon3"));
            Play("tap jsonParsing.ShowGame", "wait 4");
        }
        Assert.Equal(2, Printed("OpenURL market://details?id=com.example.icon1"));
        Assert.Equal(1, Printed("OpenURL market://details?id=com.example.icon3"));
        Play("tap jsonParsing.HideIcons");
        Assert.False(Shown("IconObject"));
    }

    [Fact]
    public void Promo_icons_retry_the_links_and_images_every_ten_seconds_then_rotate_once()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        jsonParsing icons = Find<jsonParsing>();
        // Kept so the real addresses can be restored after the failing ones are tried.
        string links = icons.ServerUrlForLinks;
        string[] images = icons.GameImagesURLs;
        icons.ServerUrlForLinks = "file:///nowhere/icons.txt";
        icons.GameImagesURLs = new[] { "file:///nowhere/icon1.png" };
        Play("wait 25");
        // The promo popup's one image and the icons' at 0, 10 and 20 seconds.
        Assert.Equal(4, Printed("Download image process"));
        // Restoring the images alone leaves the icons hidden while the links list still fails.
        icons.GameImagesURLs = images;
        Play("wait 10");
        Assert.False(Shown("IconObject"));
        // With both restored, a retry within 16 seconds shows the first icon, and four seconds
        // later the rotation prints ChangeGame2 once.
        icons.ServerUrlForLinks = links;
        Play("wait 16");
        Assert.Equal(new[] { true, false, false }, Shown("Icon1", "Icon2", "Icon3"));
        Play("wait 4");
        Assert.Equal(1, Printed("ChangeGame2"));
    }
}
