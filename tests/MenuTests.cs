/*
 * Tests for the menu scenes: the main menu's moonstone counter, its buttons, save deletion,
 * quitting and the timed reward ad. They also cover the level selector's locks, tint, endless lock
 * and first-run tutorial detour, plus the settings DevMode toggle and credits. Each test writes
 * saves with Start and presses buttons by object name through Host.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuShowsTheSavedTotalAndOpensEachScreen()
    {
        Start(moonstones: 12);
        Assert.Equal("12", Text("Moonstones"));
        foreach (string screen in new[] { "LevelSelector", "SkinSelector", "Settings", "Tutorial" })
        {
            // Each click leaves the main menu, so it is loaded again before the next button.
            Engine.LoadScene("Main Menu");
            Click(screen);
            // Each button opens the scene that shares its name.
            Assert.Equal(screen, SceneName);
        }
    }

    [Fact]
    public void MainMenuHidesAnEmptyCounterDeletesTheSavesAndQuits()
    {
        Start();
        // With 0 moonstones saved, the MoonstonePoints object is not shown.
        Assert.Null(Shown("MoonstonePoints"));
        // DeleteData removes both score.sav and level.sav.
        Click("DeleteData");
        Assert.False(File.Exists(Path.Combine(save, "score.sav")));
        Assert.False(File.Exists(Path.Combine(save, "level.sav")));
        Click("Quit");
        Assert.True(Engine.quit);

        Restart();
        // Escape held for one frame on the main menu also ends in Engine.quit.
        Host.Hold(KeyCode.Escape, 1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MainMenuRewardAdShowsOnceTheTimerRunsOutAndAddsTwentyMoonstones()
    {
        Start(moonstones: 5);
        Assert.Null(Shown("Reward"));
        // After 29 * 60 steps the Reward button is still hidden. Another 60 steps make 30 * 60,
        // the wait that WatchTheRewardAd also uses, and the button then shows.
        Engine.Step(29 * 60);
        Assert.Null(Shown("Reward"));
        Engine.Step(60);
        Click("Reward");
        Engine.Step();
        Assert.Contains("ad: rewarded video", output.ToString());
        // 5 saved + 20 from the reward = 25, which is also written to score.sav.
        Assert.Equal(25, Control.totalMoonstone);
        Assert.Contains("\"moonStonePoints\":25", Saved("score.sav"));
        Assert.Null(Shown("Reward"));
    }

    [Fact]
    public void LevelSelectorLocksTheLevelsAboveTheOneReachedAndTintsIt()
    {
        Start("LevelSelector", level: 3);
        // With level 3 reached, Level 4's button can't be pressed. Frame 3 is tinted cyan to mark
        // the level reached, and the others stay white.
        Assert.False(Shown("Level 4").GetComponent<Button>().interactable);
        Assert.Equal(Color.cyan, Shown("Frame 3").GetComponent<Image>().color);
        Assert.Equal(Color.white, Shown("Frame 2").GetComponent<Image>().color);
        // Clicking the locked level leaves the selector open.
        Click("Level 4");
        Assert.Equal("LevelSelector", SceneName);
        Click("Level 2");
        Assert.Equal("Trial 2", SceneName);
    }

    [Fact]
    public void LevelSelectorKeepsEndlessLockedUntilLevelSixIsReached()
    {
        Start("LevelSelector", level: 3);
        // At level 3, Endless plays the locked sound and stays put. At level 6 it opens Endless
        // Mode.
        Click("Endless");
        Assert.Contains("sound: locked", output.ToString());
        Assert.Equal("LevelSelector", SceneName);
        Start("LevelSelector", level: 6);
        Click("Endless");
        Assert.Equal("Endless Mode", SceneName);
    }

    [Fact]
    public void LevelSelectorOpensTheTutorialOnAFirstRunAndGoesBack()
    {
        Start("LevelSelector", tutorialDone: false);
        Click("Back");
        Assert.Equal("Main Menu", SceneName);
        Click("LevelSelector");
        // Before the tutorial is done, Level 1 opens the Tutorial scene instead of Trial 1.
        Click("Level 1");
        Assert.Equal("Tutorial", SceneName);
    }

    [Fact]
    public void SettingsToggleSetsDevModeAndCreditsLeadBackToTheMenu()
    {
        Start("Settings");
        // Each click flips DevMode.
        Click("DevMode");
        Assert.True(Control.DevMode);
        Click("DevMode");
        Assert.False(Control.DevMode);
        Click("Credits");
        Assert.Equal("Credits", SceneName);
        Click("Back");
        Assert.Equal("Main Menu", SceneName);
        Click("Settings");
        Click("Back");
        Assert.Equal("Main Menu", SceneName);
    }
}
