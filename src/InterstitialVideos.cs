/*
 * Decides when to show an interstitial. TestInterstitial does nothing unless an ad is loaded, ads
 * are enabled, and the current level is at least levelToStartShowing - 1. The first ad then needs
 * timeBeforeFirstInterstitial seconds since Start, and every later one needs
 * timeBetweenInterstitials seconds since the previous show.
 */
using UnityEngine;

#region SettingsDescription
/*
 timeSinceLastShow();
If you've already shown one ad (haveShownFirstAd == true)
	if( time + 150 <= Time.time && Levels.CurrentLevel >= 2 )
Otherwise:
	if( time + 120 <= Time.time && Levels.CurrentLevel >= 2 )
*/
#endregion

public class InterstitialVideos : MonoBehaviour {
    /// <summary>
    /// Holds the Time.time of the last show, or of Start, rather than an elapsed duration.
    /// </summary>
    float timeSinceLastShow;
    bool haveShownFirst;
    [SerializeField]
    float timeBetweenInterstitials = 150;
    [SerializeField]
    float timeBeforeFirstInterstitial = 120;
    [SerializeField]
    int levelToStartShowing = 3;

    public void Start() {
        timeSinceLastShow = Time.time;
        haveShownFirst = false;
    }

    public void TestInterstitial() {
        if( !Core.AdManager.IsInterstitialLoaded() || Core.AdManager.IsNoAds() )
            return;

        // With the defaults, this requires CurrentLevel >= 2, and the first ad can appear once 120
        // s have passed. If it shows at 130 s, the next waits until 280 s.
        if( Levels.Manager.CurrentLevel >= levelToStartShowing - 1 ) {
            if( !haveShownFirst ) {
                if( timeSinceLastShow + timeBeforeFirstInterstitial <= Time.time ) {
                    Core.AdManager.ShowInterstitial();
                    timeSinceLastShow = Time.time;
                    haveShownFirst = true;
                }
            } else if( timeSinceLastShow + timeBetweenInterstitials <= Time.time ) {
                Core.AdManager.ShowInterstitial();
                timeSinceLastShow = Time.time;
            }
        }
    }
}
