/*
 * Drives a skin entry that is unlocked by trial progress rather than moonstones. A skin unlocks
 * once levelReached is at least trialNumber+1. Update then shows the completed sprite and hides
 * the trial text; otherwise it disables the rotation UI. Tapping either explains the lock or
 * equips and saves the skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinStatsByTrial : MonoBehaviour {
	public Text trialText;
	public Text equippedText;
	public int trialNumber;
	public GameObject insufficientTrialLevel;
	Animator insufficientAnim;
	public Text insufficientLevelText;
	public Image skinImage;
	public Sprite skinImageWhenLevelCompleted;
	public Rotation_UI rotationUI;

	public SkinObject skinObject;

	GameControl gameControl;
	SoundManager soundManager;

	// Use this for initialization
	void Start () {
		gameControl = GameControl.instance.GetComponent<GameControl>();
		soundManager = SoundManager.instance.GetComponent<SoundManager>();
		insufficientAnim = insufficientTrialLevel.GetComponent<Animator> ();
	}

	void Update () {
		// For example, trialNumber 3 needs levelReached 4 or more, and the lock message asks for
		// Trial 3.
		if (trialNumber+1 <= gameControl.levelReached) {
			skinImage.sprite = skinImageWhenLevelCompleted;
			trialText.enabled = false;
		} else {
			rotationUI.enabled = false;
		}

		if (gameControl.currentSkinNumber == skinObject.skinNumber) {
			equippedText.gameObject.SetActive (true);
		} else
			equippedText.gameObject.SetActive (false);
	}

	public void ShowInsufficientLevel() {
		if (trialNumber+1 > gameControl.levelReached) {
			soundManager.EndlessLocked ();
			// The message names trialNumber itself, not trialNumber+1.
			insufficientLevelText.text = "Complete Trial " + trialNumber + " to unlock";
			insufficientAnim.SetTrigger ("ShowTrial");
		} else if (trialNumber+1 <= gameControl.levelReached) {
			equippedText.gameObject.SetActive (true);
			gameControl.currentSkinNumber = skinObject.skinNumber;
			soundManager.Equipped ();
			SaveLoadManager.SaveScore ();
		}
	}
}
