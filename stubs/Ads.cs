// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): no network; a loaded ad shows at once,
// prints an "ad:" line and raises its events. Not the SDK.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type = "moonstones";
        public double Amount;
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) => loaded = !destroyed;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A destroyed ad is spent: it loads no more.</summary>
        public void Destroy()
        {
            loaded = false;
            destroyed = true;
        }
    }

    /// <summary>The viewer always watches to the end.</summary>
    public class RewardBasedVideoAd
    {
        bool loaded;

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        internal static void Reset() => Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("ad: rewarded video");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
