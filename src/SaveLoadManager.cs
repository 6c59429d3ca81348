/*
 * Reads and writes progress as JSON under Application.persistentDataPath, copying fields between
 * GameControl.instance and a LevelData in static methods. score.sav holds score, skins, tutorial,
 * unlocks and audio settings, and level.sav holds only the level reached. Loads skip a missing
 * file and leave GameControl untouched when the JSON is malformed. The static methods need
 * GameControl.instance to exist; the persistent object itself holds no state.
 */
using System.IO;
using UnityEngine;

public class SaveLoadManager : MonoBehaviour
{
    #region singleton
    public static SaveLoadManager instance;
    #endregion

    private void Awake()
    {
        // The first instance persists; the static methods work whether or not it exists.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    #region SACE SCORE
    public static void SaveScore()
    {
        LevelData levelData = new LevelData();
        levelData.highScore = GameControl.instance.endlessModeHighscore;
        levelData.moonStonePoints = GameControl.instance.totalMoonstone;
        levelData.currentSkinNumber = GameControl.instance.currentSkinNumber;
        levelData.purchasedSkinNumbers = GameControl.instance.purchasedSkinNumbers;
        levelData.isTutorialDone = GameControl.instance.isTutorialDone;
        levelData.isEndlessModeUnlocked = GameControl.instance.isEndlessModeUnlocked;
        levelData.isLevel10SkinUnlocked = GameControl.instance.isLevel10SkinUnlocked;
        levelData.isLevel20SkinUnlocked = GameControl.instance.isLevel20SkinUnlocked;
        levelData.islevel30SkinUnlocked = GameControl.instance.isLevel30SkinUnlocked;
        levelData.BGMon = GameControl.instance.BGMon;
        levelData.SFXon = GameControl.instance.SFXon;

        // WriteAllText replaces any earlier file, so each save is a full snapshot of these fields.
        File.WriteAllText(Application.persistentDataPath + "/score.sav", JsonUtility.ToJson(levelData));
    }

    public static void LoadScore()
    {
        if (File.Exists(Application.persistentDataPath + "/score.sav"))
        {
            LevelData levelData = ReadLevelData(Application.persistentDataPath + "/score.sav");
            // A malformed file yields null here, and the load stops with GameControl's current
            // values kept.
            if (levelData == null)
                return;

            GameControl.instance.endlessModeHighscore = levelData.highScore;
            GameControl.instance.totalMoonstone = levelData.moonStonePoints;
            GameControl.instance.currentSkinNumber = levelData.currentSkinNumber;
            GameControl.instance.purchasedSkinNumbers = levelData.purchasedSkinNumbers;
            GameControl.instance.isTutorialDone = levelData.isTutorialDone;
            GameControl.instance.isEndlessModeUnlocked = levelData.isEndlessModeUnlocked;
            GameControl.instance.isLevel10SkinUnlocked = levelData.isLevel10SkinUnlocked;
            GameControl.instance.isLevel20SkinUnlocked = levelData.isLevel20SkinUnlocked;
            GameControl.instance.isLevel30SkinUnlocked = levelData.islevel30SkinUnlocked;
            GameControl.instance.BGMon = levelData.BGMon;
            GameControl.instance.SFXon = levelData.SFXon;
        }
    }
    #endregion

    #region SAVE LEVEL
    public static void SaveLevel()
    {
        LevelData levelData = new LevelData();
        // Only levelNumber matters in this file; the other fields are written with their defaults
        // and LoadLevel ignores them.
        levelData.levelNumber = GameControl.instance.levelReached;

        File.WriteAllText(Application.persistentDataPath + "/level.sav", JsonUtility.ToJson(levelData));
    }

    public static void LoadLevel()
    {
        if (File.Exists(Application.persistentDataPath + "/level.sav"))
        {
            LevelData levelData = ReadLevelData(Application.persistentDataPath + "/level.sav");
            if (levelData == null)
                return;

            GameControl.instance.levelReached = levelData.levelNumber;      
        }  
    }
    #endregion

    private static LevelData ReadLevelData(string path)
    {
        try
        {
            // FromJson throws ArgumentException on invalid JSON, which is turned into null; other
            // errors, such as a failed read, reach the caller. Keys absent from the file keep
            // LevelData's defaults.
            return JsonUtility.FromJson<LevelData>(File.ReadAllText(path));
        }
        catch (System.ArgumentException)
        {
            return null;
        }
    }

    #region DELETE
    public static void DeleteSavedFile()
    {
        if (File.Exists(Application.persistentDataPath + "/score.sav"))
        {
            File.Delete(Application.persistentDataPath + "/score.sav");
        }

        if (File.Exists(Application.persistentDataPath + "/level.sav"))
        {
            File.Delete(Application.persistentDataPath + "/level.sav");
        }

        // Also removes the loadedTwice PlayerPrefs key; values already in GameControl stay in
        // memory until reloaded or overwritten.
        PlayerPrefs.DeleteKey("loadedTwice");
    }
    #endregion
}
