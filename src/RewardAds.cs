using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class RewardAds : MonoBehaviour {
	RewardBasedVideoAd rewardBasedVideoAd;
	AdManager adManager;

	public bool isRewardAdsLoaded;
	public bool isRewardSuccessful;
	public bool forMainMenu;

	GameControl gameControl;
	GameObject rewardAdsObj;

	public static RewardAds instance;
	
	void Awake() {
		instance = this;	
	}

	void Start() {
		adManager = AdManager.instance.GetComponent<AdManager>();
		gameControl = GameControl.instance.GetComponent<GameControl> ();
		rewardAdsObj = GameObject.FindGameObjectWithTag ("RewardAds");
		rewardBasedVideoAd = RewardBasedVideoAd.Instance;

		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideoAd.OnAdRewarded += this.HandleOnAdRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideoAd.OnAdClosed += this.HandleOnAdClosed;

		this.RequestRewardBasedVideo();
	}

	void Update() {
		// The button stays hidden while the timer runs. It reappears only if moonstones > 0, an ad
		// is loaded, and this instance has not shown one yet.
		if (adManager.isTimerOn == true) {
			rewardAdsObj.SetActive (false);
		} else if (gameControl.totalMoonstone > 0 && this.rewardBasedVideoAd.IsLoaded () == true && isRewardAdsLoaded == false) {
			rewardAdsObj.SetActive (true);
		}
		// The callback only sets a flag, and the reward is applied here. Only the main menu
		// instance adds the 20 moonstones and saves. Clearing the flag makes the reward count
		// once.
		if (isRewardSuccessful == true && forMainMenu == true) {
			gameControl.totalMoonstone += 20;
			SaveLoadManager.SaveScore ();
			isRewardSuccessful = false;
		}
	}
	private void RequestRewardBasedVideo()
	{
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

		this.rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
	}

	/// <summary>
	/// Requests the next ad right away so another can be ready, then starts the timer.
	/// </summary>
	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		RequestRewardBasedVideo();
		adManager.isTimerOn = true;
	}

	// The ad outlives this scene, so its handlers are let go with this component.
	void OnDestroy() {
		RewardBasedVideoAd.Instance.OnAdRewarded -= this.HandleOnAdRewarded;
		RewardBasedVideoAd.Instance.OnAdClosed -= this.HandleOnAdClosed;
	}

	public void HandleOnAdRewarded(object sender, Reward args)
	{
		//If you watch the whole ad, the ad will be success
			isRewardSuccessful = true;
	}
	/// <summary>
	/// isRewardAdsLoaded is never cleared in this class, so Update will not show the button again.
	/// </summary>
	public void ActivateAds() {
		this.rewardBasedVideoAd.Show ();
		adManager.isTimerOn = true;
		isRewardAdsLoaded = true;
	}
}
