/*
 * Tests for the skin selector: the shown total, price covers and equipped marks, buying, equipping
 * and trial-locked skins. A last test shows both players in a trial wearing the equipped skin.
 * Saves come from Start or from a score.sav written directly, then Restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SkinTests : GameTest
{
    [Fact]
    public void TheScreenShowsTheTotalTheCoversAndTheEquippedSkin()
    {
        Start("SkinSelector", moonstones: 100);
        Assert.Equal("100", Text("Moonstones"));
        // Skin 0 is in the default purchased list [0], so it has no cover and is equipped.
        Assert.Null(GameObject.Find("Cover 0"));
        Assert.Equal("50", Text("Price 1"));
        Assert.NotNull(GameObject.Find("Cover 1"));
        Assert.NotNull(GameObject.Find("Equipped 0"));
        Assert.Null(GameObject.Find("Equipped 1"));
    }

    [Fact]
    public void BuyingNeedsEnoughMoonstonesAndIsSaved()
    {
        Start("SkinSelector", moonstones: 100);
        // With 100 moonstones, Skin 2 plays the locked sound and shows the Insufficient message,
        // and no Buy button can be clicked.
        Click("Skin 2");
        Assert.Contains("sound: locked", output.ToString());
        Assert.NotNull(Shown("Insufficient 2"));
        Assert.False(Host.Click("Buy 2"));
        Click("OK 2");
        Assert.Null(Shown("Insufficient 2"));
        Click("Skin 1");
        // Cancel closes the buy dialog without spending; the total stays 100.
        Click("Cancel 1");
        Assert.Null(Shown("Buy dialog 1"));
        Assert.Equal(100, Control.totalMoonstone);

        Click("Skin 1");
        // Buying Skin 1 spends its price: 100 - 50 = 50. The dialog then closes, so a second Buy
        // can't be clicked.
        Click("Buy 1");
        Assert.False(Host.Click("Buy 1"));
        // Restart reads the saves again, so the checks below show the purchase was written.
        Restart("SkinSelector");
        Engine.Step();
        Assert.Equal(50, Control.totalMoonstone);
        Assert.Equal(new[] { 0, 1 }, Control.purchasedSkinNumbers);
        Assert.Null(GameObject.Find("Cover 1"));
    }

    [Fact]
    public void OnlyAnOwnedSkinCanBeEquipped()
    {
        // Skins 0 and 1 are owned here, and 2 is not.
        File.WriteAllText(Path.Combine(save, "score.sav"), "{\"moonStonePoints\":10,\"purchasedSkinNumbers\":[0,1],\"SFXon\":true}");
        Restart("SkinSelector");
        // Equipping the unowned Skin 2 leaves skin 0 equipped.
        Click("Equip 2");
        Assert.Equal(0, Control.currentSkinNumber);
        Click("Equip 1");
        Assert.Contains("sound: equipped", output.ToString());
        Assert.NotNull(GameObject.Find("Equipped 1"));
        Assert.Null(GameObject.Find("Equipped 0"));
        Assert.Contains("\"currentSkinNumber\":1", Saved("score.sav"));
    }

    [Fact]
    public void ATrialSkinTellsWhichTrialToCompleteAndIsEquippedOncePassed()
    {
        // With level 11 reached, Skin 4 shows which trial unlocks it and is not equipped.
        Start("SkinSelector", level: 11);
        Click("Skin 4");
        Assert.Equal("Complete Trial 20 to unlock", Text("Locked text 4"));
        Click("OK 4");
        Assert.Null(Shown("Locked text 4"));
        Assert.Equal(0, Control.currentSkinNumber);
        // Skin 3 is equipped on the click alone and saved.
        Click("Skin 3");
        Assert.Equal(3, Control.currentSkinNumber);
        Assert.Contains("\"currentSkinNumber\":3", Saved("score.sav"));
    }

    [Fact]
    public void BothPlayersWearTheEquippedSkin()
    {
        File.WriteAllText(Path.Combine(save, "score.sav"), "{\"currentSkinNumber\":2,\"purchasedSkinNumbers\":[0,2],\"SFXon\":true}");
        Restart("Trial 1");
        Engine.Step();
        // Host.Look reports both player clones wearing Skin 2, at x -4 and x 4.
        Assert.Contains("players Skin 2(Clone) at (-4.0, 0.0) and Skin 2(Clone) at (4.0, 0.0)", Host.Look());
    }
}
