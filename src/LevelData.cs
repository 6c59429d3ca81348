/*
 * Serialized by JsonUtility for both save files: score.sav fills every field except levelNumber,
 * and level.sav fills only levelNumber. Field names are the JSON keys, so renaming one stops old
 * saves from loading it.
 */
using System.Collections.Generic;

[System.Serializable]
public class LevelData
{
    public int moonStonePoints;
    public int highScore;
    public int levelNumber;
    public int currentSkinNumber;
    public List<int> purchasedSkinNumbers;
    public bool isTutorialDone;
    public bool isEndlessModeUnlocked;
    public bool isLevel10SkinUnlocked;
    public bool isLevel20SkinUnlocked;
    public bool islevel30SkinUnlocked;
    public bool BGMon;
    public bool SFXon;
}
