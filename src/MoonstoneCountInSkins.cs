using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the total into the text every frame, so changes made elsewhere show without a refresh
/// call.
/// </summary>
public class MoonstoneCountInSkins : MonoBehaviour
{
    // Texts
    public Text totalMoonstone;

    // Scripts
    GameControl gameControl;

    // Start is called before the first frame update
    void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();
    }

    // Update is called once per frame
    void Update()
    {
        // Display ot UI.
        totalMoonstone.text = gameControl.totalMoonstone.ToString();
    }
}
