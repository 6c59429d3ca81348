/*
 * Walks a first run through the tutorial. Level 1 opens it, and each sentence of the Dialogue text
 * appears once the held keys bring the boxes to its point. At one sentence the boxes wait for
 * Continue. The last Continue saves isTutorialDone and, between 80 and 95 steps later, loads Trial
 * 1, which Level 1 then opens directly.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void TheTutorialShowsEachSentenceAtItsMilestoneAndEndsInTrialOne()
    {
        Start("LevelSelector", tutorialDone: false);
        Click("Level 1");
        Host.Hold(KeyCode.Space, 1);
        Engine.Step();
        Assert.StartsWith("Both boxes climb", Text("Dialogue"));
        Host.Hold(KeyCode.D, 120);
        Assert.StartsWith("Now let the right box", Text("Dialogue"));
        Host.Hold(KeyCode.A, 130);
        Assert.StartsWith("Hold the left box back", Text("Dialogue"));
        Host.Hold(KeyCode.A, 170);
        Assert.StartsWith("The boxes can only", Text("Dialogue"));
        Vector3 stopped = InGameManager.gm.player1.transform.position;
        Engine.Step(30);
        // The boxes stay still on this sentence until Continue is clicked.
        Assert.Equal(stopped, InGameManager.gm.player1.transform.position);

        Click("Continue");
        Assert.StartsWith("Dodge the platforms", Text("Dialogue"));
        Assert.True(InGameManager.gm.player1.transform.position.y > stopped.y);
        Click("Continue");
        Assert.Contains("\"isTutorialDone\":true", Saved("score.sav"));
        // After 80 steps the scene is still Tutorial; after 15 more it is Trial 1.
        Engine.Step(80);
        Assert.Equal("Tutorial", SceneName);
        Engine.Step(15);
        Assert.Equal("Trial 1", SceneName);

        Engine.LoadScene("LevelSelector");
        Click("Level 1");
        Assert.Equal("Trial 1", SceneName);
    }
}
