/*
 * Collectible that, when touched by an object tagged Player, plays its sound and hides itself. It
 * then adds one to the run's count in ScoreManager and to the saved total in GameControl.
 */
using UnityEngine;

public class Moonstone : MonoBehaviour
{
    //references
    private GameControl gameControl;
    private ScoreManager scoreManager;
    private SoundManager soundManager;

    private void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();
        scoreManager = ScoreManager.instance.GetComponent<ScoreManager>();
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {                     
            soundManager.Moonstone();
            gameObject.SetActive(false);           
            scoreManager.moonstoneCount++;
            gameControl.totalMoonstone++;
            // The Player object must carry an Animator, which receives the Scored trigger.
            col.gameObject.GetComponent<Animator>().SetTrigger("Scored");
        }
    }
}
