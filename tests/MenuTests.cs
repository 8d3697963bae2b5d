/*
 * Xunit tests that drive the menu, HUD, pause, level-complete, info and rate-us screens. Each test
 * loads a level, clicks named objects through their OnClick message and advances frames. It then
 * checks tagged objects, PlayerPrefs values, and the addresses and levels the engine recorded.
 * Values stored in PlayerPrefs before a screen opens decide what that screen shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpensTheStoreAndPlayOpensLevelSelection()
    {
        Load(0);
        Click("RateUsButton");
        Click("MoreAppsButton");
        // Engine.opened keeps the addresses in click order, so this checks that each button opened
        // its own address.
        Assert.Equal(new[] { "market://details?id=com.miberio.offroad.circuit.racing", "market://search?q=pub:US+Games" }, Engine.opened);
        Click("PlayButton");
        Assert.Null(Tagged("MainMenu"));
        Assert.NotNull(Tagged("LevelSelection"));
    }

    [Fact]
    public void LevelSelectionOpensOnlyUnlockedLevelsAndGoesBack()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        Load(0);
        Click("PlayButton");
        // One frame lets the level selection set up its lock icons before they are looked up.
        Frames(1);
        // A stored value of 1 removes Lock1 and Lock2 and leaves Lock3 and Lock4, so levels up to
        // the stored value plus one are open.
        Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(1, 4).Select(i => GameObject.Find("Lock" + i) != null));
        // Level 3 is still locked, so clicking it brings up no loading screen.
        Click("3");
        Assert.Null(Tagged("Loading"));
        Click("BackButton");
        Assert.Null(Tagged("LevelSelection"));
        Assert.NotNull(Tagged("MainMenu"));

        // 7 is past the last level. Reopening the selection stores it back as 3, and by the
        // plus-one rule that opens level 4.
        PlayerPrefs.SetInt("UnlockedLevels", 7);
        Click("PlayButton");
        Frames(1);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels", 0));
        Assert.Null(GameObject.Find("Lock4"));
        Click("4");
        // The click saves the chosen level at once, but the load only completes on the next frame.
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel", 0));
        Assert.NotNull(Tagged("Loading"));
        Frames(1);
        Assert.Equal(4, Engine.loadedLevel);
    }

    [Fact]
    public void HudPausesARunningRaceOnceAndSwitchesTheCamera()
    {
        Load(1);
        StartRace();
        Click("PauseButton");
        // A second press while paused must not stack a second pause menu, which Assert.Single
        // checks.
        Click("PauseButton");
        Assert.Equal((0f, true), (Time.timeScale, Constants.isGamePause));
        Assert.Single(Engine.scene, g => g.tag == "PauseMenu");
        // Each click toggles the main camera between a close and a far position.
        Click("CameraButton");
        Assert.Equal(new Vector3(0, 1.5f, 1), Tagged("MainCamera").transform.position);
        Click("CameraButton");
        Assert.Equal(new Vector3(0, 3, -6), Tagged("MainCamera").transform.position);
    }

    [Fact]
    public void PauseMenuResumesRestartsAndLeavesAndOnAndroidAsksForAnAdFirst()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        // On Android, restarting or leaving from the pause menu first asks the ad manager for an
        // interstitial.
        Application.platform = RuntimePlatform.Android;
        Load(1);
        StartRace();
        Click("PauseButton");
        Click("ResumeButton");
        Assert.Equal((1f, false), (Time.timeScale, Constants.isGamePause));
        Assert.Null(Tagged("PauseMenu"));

        Click("PauseButton");
        Click("RestartButton");
        Assert.Equal(1, Tagged("AdsManager").GetComponent<AdsManager>().interstitialRequests);
        // Restart undoes the pause before reloading, so the new race is not frozen.
        Assert.Equal((1f, false), (Time.timeScale, Constants.isGamePause));
        Assert.Null(Tagged("PauseMenu"));
        Assert.NotNull(Tagged("Loading"));
        Frames(1);
        Assert.Equal(1, Engine.loadedLevel);
        // The reloaded level waits for its own countdown before the race runs again.
        Assert.False(Constants.raceStatus);

        StartRace();
        Click("PauseButton");
        Click("MenuButton");
        Assert.Equal(1, Tagged("AdsManager").GetComponent<AdsManager>().interstitialRequests);
        Frames(1);
        Assert.Equal(0, Engine.loadedLevel);
    }

    [Fact]
    public void NextUnlocksAndAdvancesTheLevelAndComesBackToOneAfterFour()
    {
        PlayerPrefs.SetInt("CurrentLevel", 4);
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Load(4);
        StartRace();
        Race("PlayerCar");
        // Twelve frames give the level-complete menu time to appear before Next is clicked.
        Frames(12);
        Click("NextButton");
        // Winning level 4 with 3 unlocked raises the unlocked count to 4 and wraps the current
        // level back to 1.
        Assert.Equal((4, 1), (PlayerPrefs.GetInt("UnlockedLevels", 0), PlayerPrefs.GetInt("CurrentLevel", 0)));
        Assert.Null(Tagged("LevelCompleteMenu"));
        Frames(1);
        Assert.Equal(1, Engine.loadedLevel);

        // Winning an earlier level again unlocks nothing more.
        StartRace();
        Race("PlayerCar");
        Frames(12);
        Click("NextButton");
        // Level 1 is below the unlocked count, so Next only advances the current level to 2.
        Assert.Equal((4, 2), (PlayerPrefs.GetInt("UnlockedLevels", 0), PlayerPrefs.GetInt("CurrentLevel", 0)));
    }

    [Fact]
    public void InfoClosesAndRateUsAnswersAreSaved()
    {
        Load(1);
        // The scale is set to 0 as though the info panel had paused the game; closing the panel
        // must restore 1 and store InfoStatus 2.
        Time.timeScale = 0;
        Click("CloseButton");
        Assert.Null(GameObject.Find("Info"));
        Assert.Equal((1f, 2), (Time.timeScale, PlayerPrefs.GetInt("InfoStatus", 0)));

        Load(0);
        Click("DisLikeButton");
        // Disliking stores 10 and closes the prompt without opening any address.
        Assert.Equal(10, PlayerPrefs.GetInt("RateUsStatus", 0));
        Assert.Null(Tagged("RateUsMenu"));
        Assert.Empty(Engine.opened);
        // Reloading the menu brings the rate-us prompt back, so the other answer can be tested.
        Load(0);
        Click("LikeButton");
        Assert.Null(Tagged("RateUsMenu"));
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.carparking&hl=en" }, Engine.opened);
    }
}
