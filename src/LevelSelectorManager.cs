/*
 * Menu button handlers that load the scene named in levelName, sending a first-time player to the
 * Tutorial scene and gating the Endless button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LevelSelectorManager : MonoBehaviour
{
    public string levelName;

    private SoundManager soundManager;
    private GameControl gameControl;
    private GameObject adIcon;    

    // Start is called before the first frame update
    void Start()
    {
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
        gameControl = GameControl.instance.GetComponent<GameControl>();       
    }

    public void LoadSelectedLevel()
    {
        // The tutorial replaces the chosen level only at levelReached 1 with the tutorial not
        // done.
        if(gameControl.levelReached == 1 && !gameControl.isTutorialDone)
        {
            SceneManager.LoadScene("Tutorial");
        }
        else
        {            
            SceneManager.LoadScene(levelName);
        }

        // LoadScene takes effect later, so the tap sound still plays, and SoundManager persists
        // across the load.
        soundManager.OnTap();
    }

    public void GoToMainMenu()
    {
        soundManager.OnTap();
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// The Endless button: locked with its sound until GameControl.endlessUnlocked.
    /// </summary>
    public void LoadEndlessMode()
    {
        // Goes through GoToMainMenu, so this button's levelName decides the scene.
        if (gameControl.endlessUnlocked)
            GoToMainMenu();
        else
            soundManager.EndlessLocked();
    }

}
