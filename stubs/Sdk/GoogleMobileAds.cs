// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, AdMob): the banner, interstitial
// and rewarded-video calls that AdManager, Ads_Banner, Ads_Interstitial and Ads_RewardedVideo
// make. No ad network: a banner or interstitial load succeeds at once, an interstitial shows and
// closes at once, and nothing ever loads a rewarded video. Every call prints one line.
// Written from how the game's scripts call it; not the vendor's code.
using System;

// Events the scripts subscribe to but that this offline stand-in never raises (failed loads,
// clicks that leave the app, rewarded videos).
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public static AdSize SmartBanner { get { return new AdSize("SmartBanner"); } }

        public override string ToString() { return name; }
    }

    public class AdRequest
    {
        private AdRequest() { }

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("[AdMob] MobileAds.Initialize " + appId);
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("[AdMob] BannerView " + adUnitId + " " + adSize + " " + position);
        }

        /// <summary>Loads at once and raises OnAdLoaded.</summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] BannerView.LoadAd " + adUnitId + " -> loaded");
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public void Hide()
        {
            Console.WriteLine("[AdMob] BannerView.Hide " + adUnitId);
        }

        public void Destroy()
        {
            Console.WriteLine("[AdMob] BannerView.Destroy " + adUnitId);
        }
    }

    /// <summary>
    /// LoadAd makes it loaded; Show shows it (OnAdOpening, then OnAdClosed) and it stays loaded, an
    /// ad network that always has the next ad ready.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("[AdMob] InterstitialAd " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] InterstitialAd.LoadAd " + adUnitId + " -> loaded");
            loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            Console.WriteLine("[AdMob] InterstitialAd.IsLoaded " + adUnitId + " -> " + (loaded ? "true" : "false"));
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Console.WriteLine("[AdMob] InterstitialAd.Show " + adUnitId + " -> not loaded, nothing shown");
                return;
            }
            Console.WriteLine("[AdMob] InterstitialAd.Show " + adUnitId + " -> shown and closed");
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The shared rewarded-video object. The scripts never ask it to load a video, so it is never
    /// loaded and Show does nothing.
    /// </summary>
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        private RewardBasedVideoAd() { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            Console.WriteLine("[AdMob] RewardBasedVideoAd.IsLoaded -> false");
            return false;
        }

        public void Show()
        {
            Console.WriteLine("[AdMob] RewardBasedVideoAd.Show -> not loaded, nothing shown");
        }
    }
}
