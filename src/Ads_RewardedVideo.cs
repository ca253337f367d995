/*
 * Drives the AdMob rewarded-video singleton for two rewards: continuing a lost level and gaining a
 * ten-minute extra life. Show stores the requested kind in isContinue, and each later callback
 * reads that flag to pick its branch. The rewardProcessed and videoClosed flags latch on first
 * use, so the reward grant and the close handling each run at most once per instance. A failed
 * load still grants the selected reward and restores the popup text.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Ads_RewardedVideo : MonoBehaviour {
    RewardBasedVideoAd rewardBasedVideo;
    bool rewardProcessed = false;
    bool videoClosed = false;
    bool isContinue;

    public Ads_RewardedVideo() {
        // Instance is a shared singleton, so every object of this class subscribes its handlers to
        // the same events.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        AdRequest request = new AdRequest.Builder().Build();

        Debug.Log( "ADREQUEST: IsContinue = " + isContinue );
    }

    #region Functions

    public bool IsLoaded() {
        return rewardBasedVideo.IsLoaded();
    }
    /// <summary>
    /// isContinue is set before Show because the started, rewarded and failed callbacks all read it
    /// to choose between the continue and the extra life.
    /// </summary>
    public void Show( bool isForContinue ) {
        isContinue = isForContinue;
        rewardBasedVideo.Show();
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded( object sender, System.EventArgs args ) {
        MonoBehaviour.print( "HandleRewardBasedVideoLoaded event received" );
    }

    /// <summary>
    /// Treats a load failure like a completed view: it grants the continue or extra life, restores
    /// the matching popup text, and then calls AdManager.NewContinueVideo.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad( object sender, AdFailedToLoadEventArgs args ) {
        MonoBehaviour.print( "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message );

        if( isContinue ) {
            Core.AnalyticsManager.ContinueUsed();
            Sequences.LevelLose.ContinueLevel();
            Core.AdManager.ShowContinueText();
        } else {
            Core.AnalyticsManager.LifeGained();
            Core.Lives.AwardTenMinuteLife();
            Core.AdManager.ShowExtraLifeText();
        }
        Core.AdManager.NewContinueVideo();
    }

    public void HandleRewardBasedVideoOpened( object sender, System.EventArgs args ) {
        Debug.Log( "HandleRewardBasedVideoOpened event received" );
    }

    /// <summary>
    /// Restores the popup text as soon as playback begins, before any reward callback arrives.
    /// </summary>
    public void HandleRewardBasedVideoStarted( object sender, System.EventArgs args ) {
        Debug.Log( "HandleRewardBasedVideoStarted event received" );

        Debug.Log( "ADSTARTED: IsContinue = " + isContinue );

        if( isContinue ) {
            Core.AdManager.ShowContinueText();
        } else {
            Core.AdManager.ShowExtraLifeText();
        }
    }

    /// <summary>
    /// videoClosed latches on the first close, so later closes on this instance do not call
    /// AdManager again.
    /// </summary>
    public void HandleRewardBasedVideoClosed( object sender, System.EventArgs args ) {
        if( !videoClosed ) {
            videoClosed = true;
            Core.AdManager.NewContinueVideo();
        }
    }

    /// <summary>
    /// The reward's type and amount are only logged. The grant is fixed at either the level
    /// continue or one ten-minute life, and rewardProcessed limits it to one per instance.
    /// </summary>
    public void HandleRewardBasedVideoRewarded( object sender, Reward args ) {
        if( !rewardProcessed ) {
            rewardProcessed = true;
            string type = args.Type;
            double amount = args.Amount;
            Debug.Log( "HandleRewardBasedVideoRewarded event received for "
                                + amount.ToString() + " " + type );
            if( isContinue ) {
                Core.AnalyticsManager.ContinueUsed();
                Sequences.LevelLose.ContinueLevel();
            } else {
                Core.AnalyticsManager.LifeGained();
                Core.Lives.AwardTenMinuteLife();
            }
        }
    }

    public void HandleRewardBasedVideoLeftApplication( object sender, System.EventArgs args ) {
        Debug.Log( "HandleRewardBasedVideoLeftApplication event received" );
    }
    #endregion
}
