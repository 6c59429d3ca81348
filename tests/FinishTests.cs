/*
 * Tests for finishing a trial: the level-complete panel, the saved level reached, the panel's
 * buttons, the one-time unlock banners, the interstitial ad counter, the panel's reward ad and the
 * cap on the level reached. Most tests write saves with Start and turn on DevMode so that nothing
 * hits the boxes. They start the climb with one frame of Space and then step the Engine until the
 * LevelComplete object appears.
 */
using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
    /// <summary>
    /// GameObject.Find only returns active objects, so this turns true once the panel is shown.
    /// </summary>
    static bool Complete => GameObject.Find("LevelComplete") != null;

    static void ClimbToTheFinish()
    {
        // The 3000-step bound ends a run that never finishes; the caller's own
        // Assert.True(Complete) then fails.
        for (int i = 0; i < 3000 && !Complete; i++)
            Engine.Step();
        // Gives one more step after the panel appears, before the caller reads it.
        Engine.Step();
    }

    void FinishInDevMode(string trial, int reached)
    {
        // The level argument is written to level.sav as the level already reached, with 5
        // moonstones in score.sav.
        Start(trial, moonstones: 5, level: reached);
        Control.DevMode = true;
        Host.Hold(KeyCode.Space, 1);
        ClimbToTheFinish();
    }

    [Fact]
    public void FinishingTheFurthestLevelRaisesTheLevelReachedAndReplayingChangesNothing()
    {
        Start("Trial 1");
        Host.Hold(KeyCode.Space, 1);
        // Same opening as TrialTests' PassFirstPlatform: the right box is held back with D while
        // the first platform blocks its lane.
        Engine.Step(120);
        Host.Hold(KeyCode.D, 90);
        ClimbToTheFinish();
        Assert.True(Complete);
        Assert.Contains("sound: level complete", output.ToString());
        // Finishing Trial 1 with level 1 reached raises the level reached to 2 and writes it to
        // level.sav.
        Assert.Equal(2, Control.levelReached);
        Assert.Contains("\"levelNumber\":2", Saved("level.sav"));
        Assert.Equal("2", Text("LCSMoonstoneCount"));
        Assert.Equal("2", Text("Score"));
        // These in-game objects are no longer found once the panel shows.
        Assert.Null(GameObject.Find("PauseButton"));
        Assert.Null(GameObject.Find("MoonstonePoints"));
        Assert.Null(GameObject.Find("GameModeName"));

        // Trial 1 is finished again with level 3 already reached, and the level reached stays 3.
        FinishInDevMode("Trial 1", 3);
        Assert.True(Complete);
        Assert.Equal(3, Control.levelReached);
    }

    [Fact]
    public void ThePanelsButtonsLeadOnAndEachLowersTheAdsCounter()
    {
        foreach ((string button, string scene) in new[] { ("NextLevel", "Trial 3"), ("TryAgain", "Trial 2"), ("GotoMenu", "Main Menu") })
        {
            FinishInDevMode("Trial 2", 2);
            Click(button);
            Assert.Equal(scene, SceneName);
            // The expected count is 3 after every click, not a value that falls with each pass.
            Assert.Equal(3, Control.adsCounter);
        }
    }

    [Fact]
    public void FinishingTrialFiveUnlocksEndlessModeOnceAndTenASkin()
    {
        foreach ((int trial, string banner) in new[] { (5, "EndlessModeUnlocked"), (10, "SkinUnlocked10") })
        {
            FinishInDevMode("Trial " + trial, trial);
            Assert.NotNull(GameObject.Find(banner));
            Click("GotoMenu");
            // The unlock flag is in score.sav after leaving through GotoMenu.
            Assert.Contains(trial == 5 ? "\"isEndlessModeUnlocked\":true" : "\"isLevel10SkinUnlocked\":true", Saved("score.sav"));

            // The trial is loaded without Start, so the unlock kept from the first finish stays in
            // place, and the second finish shows no banner.
            Engine.LoadScene("Trial " + trial);
            Control.DevMode = true;
            Host.Hold(KeyCode.Space, 1);
            ClimbToTheFinish();
            Assert.Null(GameObject.Find(banner));
        }
    }

    [Fact]
    public void TheInterstitialShowsEachTimeTheAdsCounterIsUsedUpAndRefillsIt()
    {
        Start("Trial 1");
        for (int shown = 1; shown <= 2; shown++)
        {
            // An empty counter makes this finish show the interstitial and refill the counter to
            // 4.
            Control.adsCounter = 0;
            Control.DevMode = true;
            Host.Hold(KeyCode.Space, 1);
            ClimbToTheFinish();
            // Splitting on the marker gives one piece more than there are matches; for example,
            // two interstitials give 3 pieces, and 3 - 1 = 2.
            Assert.Equal(shown, output.ToString().Split("ad: interstitial").Length - 1);
            Assert.Equal(4, Control.adsCounter);
            Click("TryAgain");
        }
    }

    [Fact]
    public void TheRewardOnTheLevelCompletePanelAddsTwentyMoonstones()
    {
        FinishInDevMode("Trial 1", 1);
        WatchTheRewardAd();
        // The 2 moonstones from the run plus 20 from the reward give 22 on the panel. The total is
        // 5 saved + 2 + 20 = 27.
        Assert.Equal("22", Text("LCSMoonstoneCount"));
        Assert.Equal(27, Control.totalMoonstone);
        Assert.Contains("\"moonStonePoints\":27", Saved("score.sav"));
    }

    [Fact]
    public void TheLevelReachedStaysAtMostFortyOne()
    {
        // A saved level of 57 is read back as 41 after one step.
        Start(level: 57);
        Engine.Step();
        Assert.Equal(41, Control.levelReached);
    }
}
