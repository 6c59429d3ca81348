/*
 * Runs the level-complete panel. Start resolves the managers and tagged UI, and shows an
 * interstitial ad once the shared ads counter has dropped to zero or below. Each frame, Update
 * copies the score and moonstone count into the panel, pays out a rewarded-ad bonus once, hides
 * the pause button and HUD, and hides any unlock banner whose flag is already set for the matching
 * nextLevel. It then restores normal time and saves. Every exit button first runs
 * SkinUnlockedObject, which may record an unlock and show its banner, then loads a scene and
 * decrements the ads counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompleteScreen : MonoBehaviour
{
    private Scene scene;
    public Text scoreText;
    /// <summary>
    /// Scene name of the following level, used by NextLevel and matched against "Trial 6", "Trial
    /// 11", "Trial 21" and "Trial 31" to pick an unlock banner.
    /// </summary>
    public string nextLevel;

    // Objects
    private GameObject pauseButton;
    private GameObject moonstoneUI;
    private GameObject gameModeName;
    private GameObject endlessModeUI;
    private GameObject skinUnlocked10;
    private GameObject skinUnlocked20;
    private GameObject skinUnlocked30;

    // Texts
    private Text moonstoneText;

    // Scripts
    private SoundManager soundManager;
    private ScoreManager scoreManager;
    private GameControl gameControl;
    private RewardAds rewardAds;

    // Start is called before the first frame update
    void Start()
    {
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
        scoreManager = ScoreManager.instance.GetComponent<ScoreManager>();
        gameControl = GameControl.instance.GetComponent<GameControl>();
        rewardAds = RewardAds.instance.GetComponent<RewardAds>();

        pauseButton = GameObject.FindGameObjectWithTag("PauseButton");
        moonstoneText = GameObject.FindGameObjectWithTag("LCSMoonstoneCount").GetComponent<Text>();
        endlessModeUI = GameObject.FindGameObjectWithTag("EndlessModeUnlocked");
        skinUnlocked10 = GameObject.FindGameObjectWithTag("SkinUnlocked10");
        skinUnlocked20 = GameObject.FindGameObjectWithTag("SkinUnlocked20");
        skinUnlocked30 = GameObject.FindGameObjectWithTag("SkinUnlocked30");
        moonstoneUI = GameObject.FindGameObjectWithTag("MoonstonePoints");
        gameModeName = GameObject.FindGameObjectWithTag("GameModeName");

        scene = SceneManager.GetActiveScene();

        // Interstitial Ads show when the congratulation screen is appeared.
        if (gameControl.adsCounter <= 0)
        {
            gameControl.ShowAds();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Score will display in the screen.
        scoreText.text = scoreManager.scoreText.text;
        moonstoneText.text = scoreManager.moonstoneCount.ToString();

        // If reward's successful, moonstones will give to player.
        if (rewardAds.isRewardSuccessful)
        {
            // Moonstone reward.
            scoreManager.moonstoneCount = scoreManager.moonstoneCount + 20;
            // The same bonus as the game-over screen: 20 is added to both the run count and the
            // total, and the flag is cleared so the bonus is paid once.
            gameControl.totalMoonstone = gameControl.totalMoonstone + 20;

            // Disable [isRewardSuccessful].
            rewardAds.isRewardSuccessful = false;
        }

        // Winning panel.
        if (gameObject.activeInHierarchy)
        {
            // Disable Pause button.
            pauseButton.SetActive(false);

            // Hide Moonstone UI.
            moonstoneUI.SetActive(false);

            // Hide Game mode name.
            gameModeName.SetActive(false);
        }

        // Endless Mode Unlocked.
        if (gameControl.isEndlessModeUnlocked && nextLevel == "Trial 6")
        {
            // A true flag means an earlier exit already recorded this unlock, so on later
            // completions of the same level the banner stays hidden.
            endlessModeUI.SetActive(false);
        }

        // Skin's 10 Level Unlocked.
        if (gameControl.isLevel10SkinUnlocked && nextLevel == "Trial 11")
        {
            skinUnlocked10.SetActive(false);
        }

        // Skin's 20 Level Unlocked.
        if (gameControl.isLevel20SkinUnlocked && nextLevel == "Trial 21")
        {
            skinUnlocked20.SetActive(false);
        }

        // Skin's 30 Level Unlocked.
        if (gameControl.isLevel30SkinUnlocked && nextLevel == "Trial 31")
        {
            skinUnlocked30.SetActive(false);
        }

        // Run time at normal speed.
        Time.timeScale = 1;

        // Saves on every frame, which also persists the reward bonus above.
        SaveLoadManager.SaveScore();
    }

    /// <summary>
    /// At most one case matches, chosen by nextLevel; for example, "Trial 11" with levelReached 12
    /// shows skinUnlocked10 and sets isLevel10SkinUnlocked, while levelReached 10 changes nothing.
    /// Any other nextLevel does nothing.
    /// </summary>
    private void SkinUnlockedObject()
    {
        switch (nextLevel)
        {
            case "Trial 6":
                if (gameControl.levelReached >= 6)
                {
                    endlessModeUI.SetActive(true);
                    gameControl.isEndlessModeUnlocked = true;
                }
                break;

            case "Trial 11":
                if (gameControl.levelReached >= 11)
                {
                    skinUnlocked10.SetActive(true);
                    gameControl.isLevel10SkinUnlocked = true;
                }
                break;

            case "Trial 21":
                if (gameControl.levelReached >= 21)
                {
                    skinUnlocked20.SetActive(true);
                    gameControl.isLevel20SkinUnlocked = true;
                }
                break;

            case "Trial 31":
                if (gameControl.levelReached >= 31)
                {
                    skinUnlocked30.SetActive(true);
                    gameControl.isLevel30SkinUnlocked = true;
                }
                break;
        }
    }

    public void TryAgain()
    {
        soundManager.OnTap();
        // Runs before the scene load so the unlock flag is set before leaving; the load finishes
        // at the end of the frame, so the decrement below still runs.
        SkinUnlockedObject();

        SceneManager.LoadScene(scene.name);

        // Reduce ads counter.
        gameControl.adsCounter--;
    }

    public void NextLevel()
    {
        soundManager.OnTap();
        SkinUnlockedObject();

        SceneManager.LoadScene(nextLevel);

        // Reduce ads counter.
        gameControl.adsCounter--;
    }

    public void GotoMenu()
    {
        soundManager.OnTap();
        SkinUnlockedObject();

        SceneManager.LoadScene("Main Menu");

        // Reduce ads counter.
        gameControl.adsCounter--;
    }
}
