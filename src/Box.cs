using UnityEngine;

/// <summary>
/// A player box. The first platform it collides with ends the run; later contacts change nothing.
/// </summary>
public class Box : MonoBehaviour
{
    [HideInInspector] public bool isHitBox;

    //Gamemanagers
    private SoundManager soundManager;
    private InGameManager inGameManager;

    private void Start()
    {
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
        inGameManager = InGameManager.gm.GetComponent<InGameManager>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (inGameManager.isGameOver)
            return;

        isHitBox = true;
        soundManager.Hit();
        inGameManager.isGameOver = true;
        inGameManager.StopBoxes();
        inGameManager.RestartGame();
    }
}
