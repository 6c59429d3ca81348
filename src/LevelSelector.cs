using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour {
    public static LevelSelector instance;
    [SerializeField]
    public Button[] levelButtons;
    GameControl gameControl;

    void Awake() {
        instance = this;


    }

    void Start() {
        // Loads saved progress before levelReached is read below; a stored 0 becomes 1 so the
        // first level is unlocked.
        SaveLoadManager.LoadLevel();
        gameControl = GameControl.instance.GetComponent<GameControl>();
        if (gameControl.levelReached == 0)
            gameControl.levelReached = 1;
        



    
    }

    /// <summary>
    /// Button state is recomputed every frame, so changes to levelReached show up without further
    /// calls.
    /// </summary>
    void Update() {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].animator.enabled = false;
            // Button i stands for level i+1; with levelReached 3, buttons 0 to 2 stay usable and
            // button 3 onward is disabled.
            if (i + 1 > gameControl.levelReached)
            {
                levelButtons[i].interactable = false;
                levelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
                levelButtons[i].transform.GetChild(3).gameObject.SetActive(false);
            }
            else {
                levelButtons[i].transform.GetChild(1).gameObject.SetActive(false);
                levelButtons[i].transform.GetChild(3).gameObject.SetActive(false);
                // Tints the highest unlocked level, button 2 when levelReached is 3.
                if (i == gameControl.levelReached - 1)
                {
                    levelButtons[i].transform.GetChild(2).GetComponent<Image>().color = Color.cyan;
                }
            
            }
        }
        
    }
}
