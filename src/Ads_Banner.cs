/*
 * Wraps one AdMob banner view anchored at the bottom of the screen. The constructor creates the
 * view with AdManager's banner unit ID, subscribes the handlers, and requests an ad at once. The
 * handlers only log, except that leaving the app through the ad is reported to analytics. Stop
 * hides and then destroys the view.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads_Banner : MonoBehaviour {
    BannerView bannerView;

    public Ads_Banner() {
        bannerView = new BannerView( Core.AdManager.AdUnitID_Banner, AdSize.SmartBanner, AdPosition.Bottom );

        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeftApplication;

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd( request );
    }

    #region Banner callback handlers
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
        Core.AnalyticsManager.AdBanner( true );
        Debug.Log( "HandleAdLeftApplication event received" );
    }
    #endregion

    /// <summary>
    /// Called from AdManager.SetNoAds. After Destroy this instance has no view left, so showing a
    /// banner again needs a new Ads_Banner.
    /// </summary>
    public void Stop() {
        bannerView.Hide();
        bannerView.Destroy();
    }
}
