/*
 * Per-scene manager that spawns both players with the current skin and hides the end screens at
 * start. It latches startGame on the first Space press or touch and records level progress.
 * G1_Movement calls NextLevel and StopBoxes once the finish line is crossed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameManager : MonoBehaviour
{
    #region singleton
    public static InGameManager gm;
    #endregion

    public bool isEndlessMode;
    private Movement movementScript;

    [HideInInspector] public bool isGameOver;
    public GameOverScreen gameOverScreen;
    [HideInInspector] public LevelCompleteScreen levelCompleteScreen;
    public Text gameModeName;

    Scene scene;

    [HideInInspector] public bool startGame;


    public CurrentSkinManager currentSkinManager;
    public Transform player1Pos;
    public Transform player2Pos;
    [HideInInspector] public GameObject player1;
    [HideInInspector] public GameObject player2;

    //Gamemanager
    private GameControl gameControl;

    private void Awake()
    {
        if (gm == null)
        {
            // gm comes from the object tagged GM, which need not be this one; being static, it is
            // reassigned only after its old object is destroyed, since Unity's == null is then
            // true.
            gm = GameObject.FindGameObjectWithTag("GM").GetComponent<InGameManager>();
        }

        movementScript = GetComponent<Movement>();
    }

    void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();
        gameOverScreen.gameObject.SetActive(false);

        // The level-complete screen exists only outside endless mode; it is found while active,
        // then hidden.
        if (!isEndlessMode)
        {
            levelCompleteScreen = GameObject.FindGameObjectWithTag("LevelCompleteScreen").GetComponent<LevelCompleteScreen>();
            levelCompleteScreen.gameObject.SetActive(false); 
        }
           

        scene = SceneManager.GetActiveScene();
        
        gameModeName.text = scene.name; 

        SpawnCurrentSkin();
    }

    void Update()
    {
        StartGameByPressingAnyKey();       
    }

    public void StartGameByPressingAnyKey()
    {
        if (Input.GetKey(KeyCode.Space) && !gameControl.isMobileInput)
        {
            startGame = true; 
        }

        if (Input.touchCount >= 1 && gameControl.isMobileInput)
        {
            startGame = true;
        }
    }

    public void RestartGame()
    {
        gameOverScreen.gameObject.SetActive(true);
    }

    public void NextLevel()
    {
        // Progress advances only when this scene's build index equals levelReached: at
        // levelReached 3 in build index 3 it becomes 4 and is saved, and replaying an earlier
        // level changes nothing.
        if (scene.buildIndex == gameControl.levelReached)
        {
            gameControl.levelReached++;
            SaveLoadManager.SaveLevel();
        }
    }

    public void StopBoxes()
    {
        movementScript.boxSpeed = 0;
    }

    public void SpawnCurrentSkin()
    {
        // Both players use the same skin prefab, indexed by currentSkinNumber, which must be a
        // valid index into skinObjects.
        player1 = Instantiate(currentSkinManager.skinObjects[gameControl.currentSkinNumber], player1Pos.position, Quaternion.identity);
        player2 = Instantiate(currentSkinManager.skinObjects[gameControl.currentSkinNumber], player2Pos.position, Quaternion.identity);
    }
}
