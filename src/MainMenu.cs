/*
 * Controls the main menu. Start shows the moonstone total panel only when GameControl's total is
 * above zero. Update keeps the total text current and quits on Escape. The public handlers play
 * the tap sound and load scenes by name or build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    // Texts
    public Text totalMoonstone;

    // Objects
    private GameObject totalMoonstoneUI;

    // Scripts
    private GameControl gameControl;
    private SoundManager soundManager;
    public float delayTime = 0.35f;

    // Start is called before the first frame update
    void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();
        soundManager = SoundManager.instance.GetComponent<SoundManager>();

        totalMoonstoneUI = GameObject.FindGameObjectWithTag("MoonstonePoints");

        // For example, a total of 0 hides the panel and a total of 5 shows it.
        if (gameControl.totalMoonstone <= 0)
        {
            totalMoonstoneUI.SetActive(false);
        }
        else
        {
            totalMoonstoneUI.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame while the key is held; Application.Quit has no effect in
        // the Editor.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Display ot UI.
        totalMoonstone.text = gameControl.totalMoonstone.ToString();
    }

    public void GoToMainMenu()
    {
        soundManager.OnTap();
        // Loads by build index 0 rather than by scene name.
        SceneManager.LoadScene(0);
    }

    public void LevelSelector()
    {
        soundManager.OnTap();
        SceneManager.LoadScene("LevelSelector");
    }

    public void SkinSelector()
    {
        soundManager.OnTap();
        SceneManager.LoadScene("SkinSelector");
    }


    public void Settings()
    {
        soundManager.OnTap();
        SceneManager.LoadScene("Settings");
    }

    public void DeleteData()
    {
        // Unlike the other handlers, this plays no tap sound and stays on the menu.
        SaveLoadManager.DeleteSavedFile();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Tutorial()
    {
        soundManager.OnTap();
        SceneManager.LoadScene("Tutorial");
    }
}
