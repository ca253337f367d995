/*
 * Wraps one interstitial ad for the unit id held by Core.AdManager: the constructor attaches five
 * handlers and starts loading, after which callers poll IsLoaded and call Show. The handlers only
 * log, except the one for a click that leaves the app, which also reports to
 * Core.AnalyticsManager.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Built with new rather than AddComponent, so it is never attached to a GameObject and
/// MonoBehaviour callbacks will not run. The ad is requested on construction.
/// </summary>
public class Ads_Interstitial : MonoBehaviour {
    InterstitialAd interstitial;

    public Ads_Interstitial() {
        interstitial = new InterstitialAd( Core.AdManager.AdUnitID_Interstitial );

        // Handlers are attached before LoadAd so that a load answered synchronously still reaches
        // HandleOnAdLoaded.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd( request );
    }

    /// <summary>
    /// Reads the wrapped ad's own state; no loaded flag is kept here.
    /// </summary>
    public bool IsLoaded() {
        return interstitial.IsLoaded();
    }
    public void Show() {
        interstitial.Show();
    }

    #region Interstitial callback handlers
    public void HandleOnAdLoaded(object sender, System.EventArgs args) {
        Debug.Log( "Ad Loaded" );
    }
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log( "HandleFailedToReceiveAd event received with message: "
                            + args.Message );
    }
    public void HandleOnAdOpened(object sender, System.EventArgs args) {
        Debug.Log( "HandleAdOpened event received" );
    }
    public void HandleOnAdClosed(object sender, System.EventArgs args) {
        Debug.Log( "HandleAdClosed event received" );
    }
    public void HandleOnAdLeftApplication(object sender, System.EventArgs args) {
        // Reports the interstitial to analytics before logging.
        Core.AnalyticsManager.AdInterstitial( true );
        Debug.Log( "HandleAdLeftApplication event received" );
    }
    #endregion
}
