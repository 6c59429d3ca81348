/*
 * Controls the pause button. PauseGame freezes time with a timeScale of 0, shows the pause screen
 * and hides this button's image, and Resume reverses all three. Restart and GotoMenu reset
 * timeScale to 1 before loading a scene, because Time.timeScale is global and survives scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    private Scene scene;
    private Image image;
    public GameObject pauseScreen;
    private SoundManager soundManager;

    // Start is called before the first frame update
    void Start()
    {
        soundManager = SoundManager.instance.GetComponent<SoundManager>();

        scene = SceneManager.GetActiveScene();

        // The pause screen starts hidden and appears only through PauseGame.
        pauseScreen.SetActive(false);

        image = GetComponent<Image>();
    }

    public void PauseGame()
    {
        soundManager.Pause();

        Time.timeScale = 0f;
        pauseScreen.SetActive(true);
        image.enabled = false;
    }

    public void Resume()
    {
        soundManager.Pause();

        Time.timeScale = 1f;
        pauseScreen.SetActive(false);
        image.enabled = true;
    }

    public void Restart()
    {
        soundManager.OnTap();

        Time.timeScale = 1f;

        SceneManager.LoadScene(scene.name);
    }

    public void GotoMenu()
    {
        soundManager.OnTap();

        Time.timeScale = 1f;

        SceneManager.LoadScene("Main Menu");
    }
}
