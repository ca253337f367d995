/*
 * Sets up the game's advertising at startup and is the single place the rest of the game calls for
 * ads. Start picks the platform and initializes the AdMob SDK with that platform's app ID. It then
 * builds a banner, an interstitial and a Unity Ads rewarded wrapper, and the banner reads its ad
 * unit ID back from the properties here. Rewarded results come back through ShowContinueText and
 * ShowExtraLifeText, which hand control back to the popups that started them. The noAds flag, once
 * set by SetNoAds, blocks interstitial display and any later banner or interstitial creation.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    [SerializeField]
    TryAgainPopup tryAgainPopup;
    [SerializeField]
    Btn_ExtraLife extraLifePopup;
    [SerializeField]
    GameObject noAdsPurchaseButton;
    bool noAds = false;

    public Platform Platform { get; private set; }

    void Start() {
        Platform = Platform.Editor;
        // Any platform other than iPhone, including the editor, is treated as Android, so outside
        // iOS the app ID and ad unit IDs come from the Android set.
        Platform = Application.platform == RuntimePlatform.IPhonePlayer ? Platform.iOS : Platform.Android;

        string adMobAppId = "unexpected_platform";
        if( Platform == Platform.Android ) {
            adMobAppId = adMobAppId_Android;
        } else if( Platform == Platform.iOS ) {
            adMobAppId = adMobAppId_iOS;
        }
        // The SDK is initialized before any of the ad objects below are created.
        MobileAds.Initialize( adMobAppId );
        NewBanner();
        NewInterstitial();
        // Unlike the banner and interstitial, the rewarded wrapper is not gated by noAds, so
        // continue and extra-life videos stay available after SetNoAds.
        NewContinueUnity();
    }

    #region BannerIDS
    const string adMobAppId_Android = "YOUR_ADMOB_ANDROID_APP_ID";
    const string bannerAdUnitId_Android = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";
    const string interstitialAdUnitID_Android = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";

    const string adMobAppId_iOS = "YOUR_ADMOB_IOS_APP_ID";
    const string bannerAdUnitId_iOS = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
    const string interstitialAdUnitID_iOS = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";

    const string unityAppId_Android = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    const string unityAppId_iOS = "YOUR_UNITY_ADS_IOS_GAME_ID";

    Ads_Banner adsBanner;
    Ads_Interstitial adsInterstitial;
    Ads_UnityRewarded adsContinueUnity;

    [SerializeField]
    bool useTestAds = true;
    /// <summary>
    /// When useTestAds is set, the fixed test unit literal is returned on every platform; otherwise
    /// Android gets its own ID and every other platform falls through to the iOS one.
    /// </summary>
    public string AdUnitID_Interstitial {
        get {
            if( useTestAds )
                return "ca-app-pub-3940256099942544/1033173712";
            else if( Platform == Platform.Android )
                return interstitialAdUnitID_Android;
            return interstitialAdUnitID_iOS;
        }
    }
    public string AdUnitID_Banner {
        get {
            if( useTestAds )
                return "ca-app-pub-3940256099942544/6300978111";
            else if( Platform == Platform.Android )
                return bannerAdUnitId_Android;
            return bannerAdUnitId_iOS;
        }
    }
    #endregion

    public bool IsContinueVideoLoaded() {
        return adsContinueUnity.IsReady();
    }
    /// <summary>
    /// Both show methods drive the same Unity rewarded wrapper. True routes the result to the level
    /// continue, and false routes it to the ten-minute extra life; nothing happens if no video is
    /// ready.
    /// </summary>
    public void ShowContinueVideo() {
        if( adsContinueUnity.IsReady() )
            adsContinueUnity.ShowRewardedVideo( true );
    }
    public void ShowExtraLifeVideo() {
        if( adsContinueUnity.IsReady() )
            adsContinueUnity.ShowRewardedVideo( false );
    }

    public bool IsInterstitialLoaded() {
        return adsInterstitial.IsLoaded();
    }
    public bool IsNoAds() {
        return noAds;
    }

    public void ShowInterstitial() {
        if( !noAds )
            adsInterstitial.Show();
    }
    public void NewContinueVideo() {
    }
    public void NewInterstitial() {
        if( !noAds )
            adsInterstitial = new Ads_Interstitial();
    }
    public void NewContinueUnity() {
        string unityId = Platform == Platform.iOS ? unityAppId_iOS : unityAppId_Android;
        adsContinueUnity = new Ads_UnityRewarded( unityId );
    }
    public void NewBanner() {
        if( !noAds )
            adsBanner = new Ads_Banner();
    }
    /// <summary>
    /// Runs at most once, because the noAds guard turns repeat calls into no-ops, and the debug
    /// IgnoreNoAds setting blocks it entirely. It removes the purchase button and tears down the
    /// banner that Start created.
    /// </summary>
    public void SetNoAds() {
        if( !noAds && !Core.DebugSettings.IgnoreNoAds ) {
            noAds = true;
            Destroy( noAdsPurchaseButton );
            adsBanner.Stop();
        }
    }

    /// <summary>
    /// Called back from the rewarded wrapper so the popup that started the video resets its text
    /// and click handling.
    /// </summary>
    public void ShowContinueText() {
        tryAgainPopup.LoadingVideoIsDoneAndReenable();
    }
    public void ShowExtraLifeText() {
        extraLifePopup.ShowWatchText();
    }
}
