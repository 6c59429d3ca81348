/*
 * Drives one skin's shop entry. Each frame it checks whether the skin's number is in
 * GameControl.purchasedSkinNumbers: if so, it hides the first child, enables the rotation UI if
 * used and swaps the sprite. It also shows the equipped label when the skin is current.
 * ShowConfirmation opens the buy screen or the insufficient-moonstone screen. BuySkin deducts the
 * price, records the number and saves; EquipSkin equips only purchased skins.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinStats : MonoBehaviour {

	public Text priceText;
	public Text equippedText;
	public GameObject insufficientMoonstoneScreen;
	Animator insufficientAnim;
	public GameObject buySkinScreen;
	Animator buySkinAnim;

	public SkinObject skinObject;

	public bool isUsingRotationUI;
	public Rotation_UI rotationUI;

	public Image skinImage;
	public Sprite skinImageWhenPurchased;

	GameControl gameControl;
	SoundManager soundManager;

	public static SkinStats instance;

	void Awake() {
		// Each SkinStats overwrites this, so it refers to whichever ran Awake last.
		instance = this;
	}
	// Use this for initialization
	void Start () {
		gameControl = GameControl.instance.GetComponent<GameControl>();
		soundManager = SoundManager.instance.GetComponent<SoundManager>();
		insufficientAnim = insufficientMoonstoneScreen.GetComponent<Animator> ();
		buySkinAnim = buySkinScreen.GetComponent<Animator> ();
		priceText.text = skinObject.price.ToString ();
	}
	
	void Update () {
		
		if (isPurchased () == true) {
			transform.GetChild (0).gameObject.SetActive (false);
			if (isUsingRotationUI == true) {
				rotationUI.enabled = true;
			}
			skinImage.sprite = skinImageWhenPurchased;
		} else {
			transform.GetChild (0).gameObject.SetActive (true);
			if (isUsingRotationUI == true) {
				rotationUI.enabled = false;
			}
		}

		if (gameControl.currentSkinNumber == skinObject.skinNumber) {
			isPurchased ();
			equippedText.gameObject.SetActive (true);
		} else
			equippedText.gameObject.SetActive (false);
	}

	public void ShowConfirmation() {
		if (isPurchased() == false) {
			// Equal cost is enough: a price of 100 with 100 moonstones opens the buy screen.
			if (skinObject.price <= gameControl.totalMoonstone) {
				soundManager.ConfirmationScreen ();
				buySkinAnim.SetTrigger ("Tapped");
				Debug.Log ("Want to purchase " + skinObject.skinName + " skin worth " + skinObject.price + "?");
			} else if (skinObject.price > gameControl.totalMoonstone) {
				soundManager.EndlessLocked ();
				insufficientAnim.SetTrigger ("ShowInsufficientScreen");
			}
		}
	}

	public void BuySkin(){
		// Adds the skin's number to the purchased list that isPurchased scans.
		gameControl.totalMoonstone = gameControl.totalMoonstone - skinObject.price;
		gameControl.purchasedSkinNumbers.Add (skinObject.skinNumber);
		SaveLoadManager.SaveScore ();
		soundManager.BuySkin ();
		buySkinAnim.SetTrigger ("Cancelling");
	}

	public void EquipSkin() {
		if (isPurchased () == true) {
			equippedText.gameObject.SetActive (true);
			gameControl.currentSkinNumber = skinObject.skinNumber;
			soundManager.Equipped ();
			SaveLoadManager.SaveScore ();
		}
	}

	public void CancelBuyingSkin() {
		soundManager.EndlessLocked ();
		buySkinAnim.SetTrigger ("Cancelling");
	}

	/// <summary>
	/// A linear scan; an empty list means nothing is owned, and duplicate entries still return
	/// true.
	/// </summary>
	bool isPurchased() {
		for (int i = 0; i < gameControl.purchasedSkinNumbers.Count; i++) {
			if (gameControl.purchasedSkinNumbers [i] == skinObject.skinNumber) {
				return true;
			}
		}
		return false;
	}
}
