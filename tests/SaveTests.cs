/*
 * Checks that values set on GameControl and written through SaveLoadManager are read back after
 * Restart, including the purchased skin list. It also checks that a score.sav that is not valid
 * JSON leaves the values in memory as they were when a scene loads.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ProgressSurvivesARestartAndAMalformedSaveChangesNothing()
    {
        Restart();
        Control.totalMoonstone = 35;
        Control.levelReached = 7;
        Control.isTutorialDone = true;
        Control.currentSkinNumber = 2;
        Control.purchasedSkinNumbers.Add(2);
        SaveLoadManager.SaveScore();
        SaveLoadManager.SaveLevel();

        Restart();
        Assert.Equal(35, Control.totalMoonstone);
        Assert.Equal(7, Control.levelReached);
        Assert.True(Control.isTutorialDone);
        Assert.Equal(2, Control.currentSkinNumber);
        Assert.Equal(new List<int> { 0, 2 }, Control.purchasedSkinNumbers);

        // The text lacks its closing brace. totalMoonstone keeps the 40 set after the save, and
        // levelReached stays 7.
        File.WriteAllText(Path.Combine(save, "score.sav"), "{\"moonStonePoints\": 9");
        Control.totalMoonstone = 40;
        Engine.LoadScene("Settings");
        Assert.Equal(40, Control.totalMoonstone);
        Assert.Equal(7, Control.levelReached);
    }
}
