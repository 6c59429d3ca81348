/*
 * Persistent player for the game's sound effects; each public method plays its clip through the
 * shared audioSource with PlayOneShot, so effects overlap rather than cut each other off. Effects
 * are muted by setting the volume to 0 in Start, based on GameControl.SFXon.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region singleton
    public static SoundManager instance;
    #endregion

    public AudioSource audioSource;

    public AudioClip tapButton;
    public AudioClip endlesslocked;
    public AudioClip pause;
    public AudioClip buySkin;
    public AudioClip equipped;
    public AudioClip moonstone;
    public AudioClip confirmationScreen;
    public AudioClip hit;
    public AudioClip cameraClick;
    public AudioClip levelComplete;

    private GameControl gameControl;

    private void Awake()
    {
        // Only the first instance survives scene loads; later copies are destroyed.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();

        // Volume is set only here, so a later change to SFXon does not reach it from within this
        // class.
        if(gameControl.SFXon)
        {
            audioSource.volume = 1;
        }
        else
        {
            audioSource.volume = 0;
        }
    }

    public void OnTap()
    {
        audioSource.PlayOneShot(tapButton);
    }

    public void EndlessLocked()
    {
        audioSource.PlayOneShot(endlesslocked);
    }

    public void Pause()
    {
        audioSource.PlayOneShot(pause);
    }

    public void BuySkin()
    {
        audioSource.PlayOneShot(buySkin);
    }

    public void Equipped()
    {
        audioSource.PlayOneShot(equipped);
    }

    public void Moonstone()
    {
        audioSource.PlayOneShot(moonstone);
    }

    public void ConfirmationScreen()
    {
        audioSource.PlayOneShot(confirmationScreen);
    }

    public void Hit()
    {
        // Plays the camera-click and hit clips together on the same source.
        audioSource.PlayOneShot(cameraClick);
        audioSource.PlayOneShot(hit);
    }

    public void LevelComplete()
    {
        audioSource.PlayOneShot(levelComplete);
    }
    
}
