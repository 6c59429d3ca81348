/*
 * Runs the Endless Mode scene for many engine frames with Space held and checks what it produces.
 * The checks cover platform clones placed above the camera's view and none left below the Destroy
 * Point, pooled Moonstone clones with the moonstone total shown in the UI, a high score read from
 * and written back to score.sav, and the two game-over buttons. Each test starts or restarts the
 * scene through the GameTest helpers, steps the engine a fixed number of frames, then reads live
 * objects, UI texts and saved files.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
    /// <summary>
    /// Finds instantiated copies by the "(Clone)" suffix on the prefab name and keeps only those
    /// active in the hierarchy, so pooled copies that are switched off are not counted.
    /// </summary>
    static GameObject[] Clones(string prefab) => Engine.Live().Where(g => g.name == prefab + "(Clone)" && g.activeInHierarchy).ToArray();

    void Climb(int frames)
    {
        Start("Endless Mode", level: 6);
        Control.DevMode = true;
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(frames);
    }

    [Fact]
    public void PlatformsArePlacedAboveTheViewAndDestroyedFarBelow()
    {
        Climb(1200);
        GameObject[] platforms = Clones("Moving Platform").Concat(Clones("Spinning Platform")).ToArray();
        float camera = Camera.main.transform.position.y;
        Assert.True(platforms.Max(p => p.transform.position.y) > camera + Camera.main.orthographicSize);
        Assert.True(platforms.Min(p => p.transform.position.y) > GameObject.Find("Destroy Point").transform.position.y - 0.2f);
        Assert.True(int.Parse(Text("IngameScore")) > platforms.Length);
    }

    [Fact]
    public void MoonstonesComeFromAPoolThatGrowsAndBoxesTakeThem()
    {
        Climb(1200);
        Assert.True(Engine.Live().Count(g => g.name == "Moonstone(Clone)") > 3);
        Assert.True(Control.totalMoonstone > 0);
        Assert.Equal(Control.totalMoonstone.ToString(), Text("Moonstones"));
    }

    [Fact]
    public void TheHighScoreFollowsANewBestAndIsSavedForTheNextRun()
    {
        // Writes a save with a best score of 2 before the scene starts, so the first check can
        // expect the High score text to read "2" and no in-game new-best label yet.
        File.WriteAllText(Path.Combine(save, "score.sav"), "{\"highScore\":2,\"purchasedSkinNumbers\":[0],\"SFXon\":true}");
        Restart("Endless Mode");
        Engine.Step();
        Assert.Equal("2", Text("High score"));
        Assert.Null(GameObject.Find("IGNewBestText"));
        Control.DevMode = true;
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(900);
        Assert.Equal(Text("IngameScore"), Text("High score"));
        Assert.NotNull(GameObject.Find("IGNewBestText"));

        Control.DevMode = false;
        Engine.Step(600);
        Assert.True(InGameManager.gm.isGameOver);
        Assert.NotNull(GameObject.Find("NewBestText"));
        string best = Text("High score");
        Assert.Contains("\"highScore\":" + best, Saved("score.sav"));

        // The second run ends in game over without passing the stored best, so the high score
        // keeps the saved value and no NewBestText appears.
        Restart("Endless Mode");
        Host.Hold(KeyCode.Space, 1);
        Engine.Step(300);
        Assert.True(InGameManager.gm.isGameOver);
        Assert.Equal(best, Text("High score"));
        Assert.Null(GameObject.Find("NewBestText"));
    }

    [Fact]
    public void TheGameOverPanelTriesAgainOrGoesToTheMenu()
    {
        foreach ((string button, string scene) in new[] { ("TryAgain", "Endless Mode"), ("GotoMenu", "Main Menu") })
        {
            Start("Endless Mode", level: 6);
            Host.Hold(KeyCode.Space, 1);
            Engine.Step(300);
            Assert.True(InGameManager.gm.isGameOver);
            Click(button);
            Assert.Equal(scene, SceneName);
        }
    }
}
