/*
 * Shows the run's score and moonstone count for one scene, refreshed every frame from scoreCount
 * and moonstoneCount, which other code increments. In endless mode it also shows the stored best
 * score, raises it when the run passes it and reveals the new-best text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    #region Singleton
    public static ScoreManager instance;
    #endregion

    [HideInInspector] public Text scoreText;
    public float scoreCount;
    public int highScoreCount;
    public int moonstoneCount;
    private Text moonstoneText;
    private Text highScoreText;
    private GameObject highScoreObj;
    private GameObject ingameNewBestText;
    private GameObject moonstoneUI;
    public bool isNewRecord;

    //References
    private GameControl gameControl;
    private InGameManager inGameManager;

    private void Awake()
    {      
        instance = this;
    }

    private void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();
        inGameManager = InGameManager.gm.GetComponent<InGameManager>();

        moonstoneUI = GameObject.FindGameObjectWithTag("MoonstonePoints");
        moonstoneText = moonstoneUI.transform.GetChild(0).GetComponent<Text>();


        // The high-score UI is looked up only in endless mode, and Update reads highScoreText
        // under the same condition.
        if (inGameManager.isEndlessMode)
        {
            highScoreObj = GameObject.FindGameObjectWithTag("HighScore");        
            highScoreText = highScoreObj.transform.GetChild(0).GetComponent<Text>();
        }

        scoreText = GameObject.FindGameObjectWithTag("IngameScore").GetComponent<Text>();
        ingameNewBestText = GameObject.FindGameObjectWithTag("IGNewBestText");

        // The new-best text is found by tag while active, then hidden until a record is set.
        if(inGameManager.isEndlessMode)
        {
            ingameNewBestText.SetActive(false);
        }
        
    }
    private void Update()
    {
        scoreText.text = scoreCount.ToString();
        moonstoneText.text = moonstoneCount.ToString();

        if(inGameManager.isEndlessMode)
        {
            highScoreText.text = gameControl.endlessModeHighscore.ToString();

            if(scoreCount > gameControl.endlessModeHighscore)
            {
                // The score is truncated when stored: a score of 15.7 over a best of 12 stores 15,
                // and the check repeats each frame while the score stays above it.
                gameControl.endlessModeHighscore = (int)scoreCount;
                isNewRecord = true;
                ingameNewBestText.SetActive(true);
            }
        }
    }
}
