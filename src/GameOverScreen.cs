/*
 * Drives the game-over panel. Start gathers the singleton managers and tagged UI objects, slows
 * the soundtrack to 0.75 pitch, hides the in-game HUD, shows or hides the high-score and "NEW
 * BEST!" elements depending on endless mode, and then saves. Each frame, Update copies the score
 * manager's score and moonstone count into this panel and pays out a 20-moonstone bonus whenever
 * the reward-ad flag is set. Both button handlers leave the scene and raise the soundtrack pitch
 * to 1.2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    /// <summary>
    /// Captured in Start so that TryAgain can reload this same scene by name.
    /// </summary>
    private Scene scene;
    public Text scoreText;
    private Text highScoreText; // high score or game endless mode.
    private Text moonstoneText;

    // Objects
    private GameObject moonstoneUI;
    private GameObject gameModeName;
    private GameObject pauseButton;
    private GameObject highScoreObj;
    private GameObject newBestTextObj;

    // RectTransform
    private RectTransform moonstoneRect;

    // AudioSource
    private AudioSource soundtrack;

    // Scripts
    private ScoreManager scoreManager;
    private SoundManager soundManager;
    private InGameManager inGameManager;
    private RewardAds rewardAds;
    private GameControl gameControl;

    // Variables
    private float screenPitch = 0.75f;


    // Start is called before the first frame update
    void Start()
    {
        scoreManager = ScoreManager.instance.GetComponent<ScoreManager>();
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
        inGameManager = InGameManager.gm.GetComponent<InGameManager>();
        rewardAds = RewardAds.instance.GetComponent<RewardAds>();
        gameControl = GameControl.instance.GetComponent<GameControl>();

        // FindGameObjectWithTag only finds active objects, so every tagged object must be active
        // when this panel starts; a missing one gives null and throws at the later GetComponent or
        // SetActive call.
        highScoreObj = GameObject.FindGameObjectWithTag("HighScore");
        newBestTextObj = GameObject.FindGameObjectWithTag("NewBestText");
        highScoreText = GameObject.FindGameObjectWithTag("HighScoreText").GetComponent<Text>();
        moonstoneText = GameObject.FindGameObjectWithTag("GOCMoonstoneCount").GetComponent<Text>();

        moonstoneUI = GameObject.FindGameObjectWithTag("MoonstonePoints");
        gameModeName = GameObject.FindGameObjectWithTag("GameModeName");
        pauseButton = GameObject.FindGameObjectWithTag("PauseButton");

        soundtrack = GameObject.FindGameObjectWithTag("Soundtrack").GetComponent<AudioSource>();
        // The 0.75 pitch stays in effect until a button handler sets it to 1.2.
        soundtrack.pitch = screenPitch;

        scene = SceneManager.GetActiveScene();

        moonstoneUI.SetActive(false);
        gameModeName.SetActive(false);
        pauseButton.SetActive(false);

        // Check endless mode conditions.
        if (inGameManager.isEndlessMode == true)
        {
            highScoreText.gameObject.SetActive(true);

            // "NEW BEST!" is only ever hidden here, so after a record it keeps whatever active
            // state the scene gave it.
            if (scoreManager.isNewRecord == false)
            {
                // Hide "NEW BEST!" text.
                newBestTextObj.SetActive(false);
            }

        }
        else if (inGameManager.isEndlessMode == false)
        {
            // Hide moonstone UI.
            moonstoneUI.SetActive(false);

            // Hide high score text.
            highScoreObj.SetActive(false);
        }

        SaveLoadManager.SaveScore();
    }

    // Update is called once per frame
    void Update()
    {
        // Score will display in the screen.
        scoreText.text = scoreManager.scoreText.text;

        moonstoneText.text = scoreManager.moonstoneCount.ToString();

        // For example, a count of 35 becomes 55 and a total of 120 becomes 140; clearing the flag
        // makes each successful reward pay out once rather than on every frame.
        if (rewardAds.isRewardSuccessful)
        {
            // Moonstone reward.
            scoreManager.moonstoneCount = scoreManager.moonstoneCount + 20;
            gameControl.totalMoonstone = gameControl.totalMoonstone + 20;

            // Disable [isRewardSuccessful].
            rewardAds.isRewardSuccessful = false;


            // Saves right after the bonus so it is persisted without waiting for another save.
            SaveLoadManager.SaveScore();
        }
    }

    // When you tap to [RESTART] button, game is started from original state.
    public void TryAgain()
    {
        soundManager.OnTap();

        SceneManager.LoadScene(scene.name);
        // LoadScene completes at the end of the frame, so this assignment still runs.
        soundtrack.pitch = 1.2f;
    }

    public void GotoMenu()
    {
        soundManager.OnTap();

        SceneManager.LoadScene("Main Menu");
        soundtrack.pitch = 1.2f;
    }
}
