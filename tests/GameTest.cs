using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's scenes on a save folder of the test's own, with the output caught.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Directory.CreateTempSubdirectory("boxes").FullName;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
        Assert.Empty(Engine.errors);
    }

    protected static GameControl Control => GameControl.instance;

    protected string Saved(string file) => File.ReadAllText(Path.Combine(save, file));

    /// <summary>Writes the saves a player would have, then starts the program at a scene.</summary>
    protected void Start(string scene = "Main Menu", int moonstones = 0, int level = 1, bool tutorialDone = true, bool touch = false)
    {
        File.WriteAllText(Path.Combine(save, "score.sav"), "{\"moonStonePoints\":" + moonstones + ",\"isTutorialDone\":" + (tutorialDone ? "true" : "false") + ",\"purchasedSkinNumbers\":[0],\"SFXon\":true,\"BGMon\":true}");
        File.WriteAllText(Path.Combine(save, "level.sav"), "{\"levelNumber\":" + level + "}");
        Restart(scene, touch);
    }

    /// <summary>Starts the program afresh on the same save folder.</summary>
    protected void Restart(string scene = "Main Menu", bool touch = false)
    {
        Scenes.Setup(save, touch);
        Engine.LoadScene(scene);
        Engine.Step();
    }

    protected static string SceneName => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static GameObject Shown(string name) => GameObject.Find(name);

    protected static string Text(string name) => Shown(name).GetComponent<Text>().text;

    /// <summary>Waits out the ad timer, then watches the rewarded video.</summary>
    protected static void WatchTheRewardAd()
    {
        Engine.Step(30 * 60);
        Click("Reward");
        Engine.Step();
    }

    protected static void Click(string name) => Assert.True(Host.Click(name), "no active button " + name);
}
