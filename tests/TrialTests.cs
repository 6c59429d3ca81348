/*
 * Tests for play in a trial: starting the climb with Space or a touch, holding a box back, the
 * stop sign, and being hit with the game-over panel. They also cover platform scoring, moonstone
 * pickup and its saving, pause, DevMode and the game-over reward ad. Player reads the position of
 * either of the two boxes that InGameManager.gm holds. The climb rate seen below is 5 units per 60
 * steps, so 30 steps move a box 2.5.
 */
using UnityEngine;
using Xunit;

public class TrialTests : GameTest
{
    /// <summary>
    /// 1 selects player1; any other number selects player2.
    /// </summary>
    static Vector3 Player(int n) => (n == 1 ? InGameManager.gm.player1 : InGameManager.gm.player2).transform.position;

    /// <summary>Starts Trial 1's climb and holds the right box back while the first platform blocks its lane.</summary>
    void PassFirstPlatform()
    {
        Start("Trial 1", moonstones: 3);
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(120);
        Host.Hold(KeyCode.D, 90);
        Engine.Step(120);
    }

    [Fact]
    public void NothingMovesUntilSpaceThenBothBoxesClimbAndTheCameraFollows()
    {
        Start("Trial 1");
        Engine.Step(30);
        // Before Space is pressed the boxes stay at height 0.
        Assert.Equal(0, Player(1).y);
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(59);
        // The Space frame plus 59 steps make 60 steps, so the boxes are at 5, to two decimal
        // places.
        Assert.Equal(5, Player(1).y, 2);
        Assert.Equal(Player(1).y, Player(2).y);
        Assert.InRange(Camera.main.transform.position.y, 11, 12);
        Assert.True(GameObject.Find("Background").GetComponent<MeshRenderer>().material.mainTextureOffset.y > 0);
    }

    [Fact]
    public void AFingerStartsTheClimbAndHoldsBackTheBoxOnItsHalf()
    {
        Start("Trial 1", touch: true);
        // A touch at x 100 held for 30 steps keeps player1 at 0 while player2 climbs to 2.5. After
        // release, both climb another 2.5.
        Host.Touch(100, 30);
        Assert.Equal(0, Player(1).y);
        Assert.Equal(2.5f, Player(2).y, 2);
        Engine.Step(30);
        Assert.Equal(2.5f, Player(1).y, 2);
        Assert.Equal(5, Player(2).y, 2);
    }

    [Fact]
    public void HoldingABoxBackShowsTheStopSignAndHaltsTheBoxAheadUntilTheGapCloses()
    {
        Start("Trial 1");
        Host.Hold(KeyCode.Space, 1);
        Host.Hold(KeyCode.A, 60);
        // Holding A for 60 steps keeps player1 back, so player2 is 5 ahead.
        Assert.Equal(Player(1).y + 5, Player(2).y, 2);
        Assert.Null(GameObject.Find("StopSign"));
        Host.Hold(KeyCode.A, 60);
        // After 60 more steps the gap would be 10, but the box ahead stops near 9 and the stop
        // sign shows.
        Assert.NotNull(GameObject.Find("StopSign"));
        float halted = Player(2).y;
        Assert.InRange(halted - Player(1).y, 8.9f, 9.1f);
        Host.Hold(KeyCode.A, 30);
        Assert.Equal(halted, Player(2).y);
        // Once A is released, the gap closes and the sign goes, and player2 climbs again.
        Engine.Step(30);
        Assert.Null(GameObject.Find("StopSign"));
        Assert.True(Player(2).y > halted);
    }

    [Fact]
    public void ARunThatWaitsIsHitAndTheGameOverPanelLeadsOn()
    {
        foreach ((string button, string scene) in new[] { ("TryAgain", "Trial 1"), ("GotoMenu", "Main Menu") })
        {
            Start("Trial 1", moonstones: 3);
            Host.Hold(KeyCode.Space, 1);
            // With no steering, a run of 300 steps is hit and ends in game over. The camera zooms
            // in below a size of 11, and the boxes no longer move.
            Engine.Step(300);
            Assert.Contains("sound: hit", output.ToString());
            Assert.True(InGameManager.gm.isGameOver);
            Assert.True(Camera.main.orthographicSize < 11);
            Vector3 stopped = Player(1);
            Engine.Step(30);
            Assert.Equal(stopped, Player(1));
            // No moonstones were taken, and the panel repeats the in-game score.
            Assert.Equal("0", Text("GOCMoonstoneCount"));
            Assert.Equal(Text("IngameScore"), Text("Score"));
            Click(button);
            Assert.Equal(scene, SceneName);
        }
        Engine.LoadScene("Trial 1");
        // A freshly loaded trial starts with isGameOver false again.
        Assert.False(InGameManager.gm.isGameOver);
    }

    [Fact]
    public void EachPassedPlatformAddsItsScoreOnce()
    {
        PassFirstPlatform();
        Assert.Equal("1", Text("IngameScore"));
        Engine.Step(60);
        // 60 more steps past the platform leave the score at 1, so it is added only once.
        Assert.Equal("1", Text("IngameScore"));
        Assert.False(InGameManager.gm.isGameOver);
    }

    [Fact]
    public void ABoxTakesAMoonstoneAndTheTotalIsSavedWhenTheRunEnds()
    {
        PassFirstPlatform();
        Engine.Step(90);
        Assert.Contains("sound: moonstone", output.ToString());
        Assert.Null(GameObject.Find("Moonstone 1"));
        // The run's count shows 1, and the total in memory is 3 + 1 = 4. score.sav still holds 3
        // until the run ends, when it reads 5.
        Assert.Equal("1", Text("Moonstones"));
        Assert.Equal(4, Control.totalMoonstone);
        Assert.Contains("\"moonStonePoints\":3", Saved("score.sav"));
        Engine.Step(600);
        Assert.Contains("\"moonStonePoints\":5", Saved("score.sav"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
    {
        Start("Trial 1");
        Host.Hold(KeyCode.Space, 1);
        Click("PauseButton");
        // While paused, the pause button can't be clicked.
        Assert.False(Host.Click("PauseButton"));
        float y = Player(1).y;
        Engine.Step(60);
        Assert.Equal(y, Player(1).y);
        Assert.NotNull(GameObject.Find("PauseScreen"));
        Click("Resume");
        Engine.Step(10);
        Assert.True(Player(1).y > y);
        Click("PauseButton");
        // Restart from the pause screen sets Time.timeScale back to 1 and puts the boxes back at
        // 0.
        Click("Restart");
        Engine.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Player(1).y);
        Click("PauseButton");
        Click("GotoMenu");
        Assert.Equal("Main Menu", SceneName);
    }

    [Fact]
    public void InDevModeNothingHits()
    {
        Start("Settings");
        Click("DevMode");
        Engine.LoadScene("Trial 1");
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(600);
        Assert.DoesNotContain("sound: hit", output.ToString());
        // 600 steps at 5 per 60 give 50 units, so a height above 48 means an almost unbroken
        // climb.
        Assert.True(Player(1).y > 48);
    }

    [Fact]
    public void TheRewardOnTheGameOverPanelAddsTwentyMoonstones()
    {
        Start("Trial 1", moonstones: 5);
        Host.Hold(KeyCode.Space, 1);
        // The unsteered run is hit while the ad timer runs out, so the Reward button belongs to
        // the game-over panel. The total becomes 5 + 20 = 25.
        WatchTheRewardAd();
        Assert.Equal("20", Text("GOCMoonstoneCount"));
        Assert.Equal(25, Control.totalMoonstone);
        Assert.Contains("\"moonStonePoints\":25", Saved("score.sav"));
    }
}
