/*
 * Wraps Unity Ads rewarded video on the "rewardedVideo" placement for the continue and extra-life
 * rewards. The constructor initializes Unity Ads with the game ID. ShowRewardedVideo records which
 * reward was requested and shows the ad, and HandleShowResult grants or withholds the reward based
 * on the outcome. Each handled outcome calls AdManager.NewContinueUnity, which replaces this
 * instance, so rewardHandled only guards against repeat callbacks on the old one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Ads_UnityRewarded : MonoBehaviour {
    bool rewardHandled = false;
    bool isContinue;

    public Ads_UnityRewarded( string appId ) {
        rewardHandled = false;
        Advertisement.Initialize( appId );
    }

    public bool IsReady() {
        return Advertisement.IsReady( "rewardedVideo" );
    }
    public void ShowRewardedVideo( bool isContinueVideo ) {
        isContinue = isContinueVideo;

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show( "rewardedVideo", options );
    }

    /// <summary>
    /// Finished grants the reward and sends analytics, and Skipped grants nothing but restores the
    /// popup text. Failed still grants the reward, but without the ContinueUsed or LifeGained
    /// analytics calls. After the first handled outcome, later results are ignored, except the
    /// AdRewardedVideo call on Finished, which sits outside the guard.
    /// </summary>
    void HandleShowResult( ShowResult result ) {
        if( result == ShowResult.Finished ) {
            Core.AnalyticsManager.AdRewardedVideo( false );
            if( !rewardHandled ) {
                rewardHandled = true;
                Core.AdManager.NewContinueUnity();
                if( isContinue ) {
                    Core.AnalyticsManager.ContinueUsed();
                    Core.AdManager.ShowContinueText();
                    Sequences.LevelLose.ContinueLevel();
                } else {
                    Core.AnalyticsManager.LifeGained();
                    Core.Lives.AwardTenMinuteLife();
                    Core.AdManager.ShowExtraLifeText();
                }
            }
        } else if( result == ShowResult.Skipped ) {
            if( !rewardHandled ) {
                Core.AdManager.NewContinueUnity();
                rewardHandled = true;

                Debug.LogWarning( "Video was skipped - Do NOT reward the player" );
                if( isContinue ) {
                    Core.AdManager.ShowContinueText();
                } else {
                    Core.AdManager.ShowExtraLifeText();
                }
            }
        } else if( result == ShowResult.Failed && !rewardHandled ) {
            Core.AdManager.NewContinueUnity();
            rewardHandled = true;

            Debug.LogError( "Video failed to show" );
            if( isContinue ) {
                Sequences.LevelLose.ContinueLevel();
                Core.AdManager.ShowContinueText();
            } else {
                Core.Lives.AwardTenMinuteLife();
                Core.AdManager.ShowExtraLifeText();
            }
        }
    }
}
