/*
 * Holds the player's progress and settings for the other managers and survives scene loads. On
 * Awake it fills itself from the save files through SaveLoadManager, and ShowAds passes ad display
 * on to AdManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    #region singleton
    public static GameControl instance;
    #endregion

    public bool DevMode;
    public bool isMobileInput;
    public bool isTutorialDone;
    [HideInInspector] public bool endlessUnlocked;

    public int levelReached;
    public int levelToUnlockEndless;
    public int totalMoonstone;
    public int endlessModeHighscore;
    public int currentSkinNumber;

    public bool isEndlessModeUnlocked;
    public bool isLevel10SkinUnlocked;
    public bool isLevel20SkinUnlocked;
    public bool isLevel30SkinUnlocked;

    public bool SFXon;
    public bool BGMon;

    public int adsCounter;
    private AdManager admanager;
   

    public List<int> purchasedSkinNumbers;

    private void Awake()
    {
        // Destroy is deferred to the end of the frame, so a duplicate still runs the rest of
        // Awake; its loads write into the surviving GameControl.instance, reloading it from disk.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        // Defaults for a first run; LoadScore overwrites them when score.sav exists.
        SFXon = true;
        BGMon = true;

        SaveLoadManager.LoadLevel();
        SaveLoadManager.LoadScore();
    }

    private void Start()
    {
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
        admanager = AdManager.instance.GetComponent<AdManager>();
    }

    void Update()
    {
        // Once set, endlessUnlocked is not cleared here.
        if (levelReached >= levelToUnlockEndless)
            endlessUnlocked = true;

        // In DevMode levelReached is written to level.sav every frame, so Inspector edits persist;
        // values above 40 are then clamped to 41.
        if (DevMode)
        {
            SaveLoadManager.SaveLevel();
            
        }

        if (levelReached > 40)
        {
            levelReached = 41;
        }
    }

    public void ShowAds()
    {          
        admanager.showInterstitialAd();
        Debug.Log("Interstitial Ads is Showing");
    }
}
