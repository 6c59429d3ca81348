/*
 * Keeps one persistent interstitial ad. Start loads the first ad and starts a countdown, and
 * showInterstitialAd plays the ad only once it has loaded. Closing an ad destroys it, requests a
 * fresh one and refills GameControl.adsCounter if it has run out. The countdown in Timer runs each
 * frame while isTimerOn, then resets to its starting value and switches itself off.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
    private InterstitialAd interstitial;

    private GameControl gameControl;

    private AdRequest request;

    public float timer;
    private float initialTimer;
    public bool isTimerOn;

    public static AdManager instance;

    /// <summary>
    /// The first instance survives scene loads and any later copy is destroyed, so every scene
    /// shares one AdManager.
    /// </summary>
    private void Awake()
    {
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

    void Start()
    {
        gameControl = GameControl.instance.GetComponent<GameControl>();

        RequestInterstitialAds();
        initialTimer = timer;
        isTimerOn = true;
    }

    private void Update()
    {
        Timer();
    }

    public void Timer()
    {
        if (isTimerOn)
            timer -= Time.deltaTime;

        if (timer <= 0)
        {
            timer = initialTimer;
            isTimerOn = false;
        }
           
    }

    public void showInterstitialAd()
    {
        if (interstitial.IsLoaded ())
        {
            interstitial.Show();
        }
    }

    void RequestInterstitialAds()
    {
        string adsId = "ca-app-pub-0000000000000000/0000000000";        

        interstitial = new InterstitialAd(adsId);
        request = new AdRequest.Builder().Build();
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// A closed ad is destroyed before the next is requested, so showInterstitialAd has a loaded ad
    /// again once loading finishes; a counter at zero or below is reset to 4.
    /// </summary>
    void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        interstitial.Destroy();
        RequestInterstitialAds();
        
        if(gameControl.adsCounter <= 0)
        {
            gameControl.adsCounter = 4;
        }     
    }
}
