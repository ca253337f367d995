/*
 * Reports gameplay, purchase and ad events to analytics back ends. Most methods send one event
 * twice under the same name: once to Unity Analytics with raw values in a dictionary, and once to
 * Spitfire's DavinciEvents with the same keys in a TrackVars list, where numbers become strings.
 * Level numbers are read from Levels.Manager at the moment of each call. The per-level continue
 * count lives in ContinuesThisLevel, which ContinueUsed raises and ResetContinues clears.
 * ContinueUsed and PurchaseIAP also forward to FacebookManager, ContinueUsed and LifeGained also
 * send an Adjust event, and the ad methods report only to DavinciEvents.
 */
using System.Collections.Generic;
using UnityEngine;

using SpitfireApi;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Continues since the last ResetContinues; only ContinueUsed raises it, and WinLevel and
    /// ContinueUsed report it.
    /// </summary>
    public int ContinuesThisLevel { get; private set; }

    private void Start()
    {
        // Logs the app-start event once, when Unity runs this component's Start.
        Spitfire.Instance.DavinciEvents.LogEvent(SpitfireApi.DavinciEventType.AppStart, string.Empty, string.Empty, string.Empty);
    }

    public void ResetContinues()
    {
        ContinuesThisLevel = 0;
    }

    public void StartGame()
    {
        Analytics.CustomEvent("startLevel", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel }
        });

        // TrackVars gets the level as a string, while the Unity event above keeps it as a number.
        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", Levels.Manager.CurrentLevel.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("startLevel", list);
    }

    public void WinLevel()
    {
        // Reports CurrentLevel - 1, one below the live counter: with CurrentLevel at 5 the event
        // says level 4. The continue count only covers this level if ResetContinues ran when the
        // level began.
        Analytics.CustomEvent("winLevel", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel - 1 },
            {"continues", ContinuesThisLevel }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", (Levels.Manager.CurrentLevel - 1).ToString());
        list.Add("continues", ContinuesThisLevel.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("winLevel", list);
    }

    public void FailLevel()
    {
        // Unlike WinLevel and BossBeaten, the level is sent unchanged.
        Analytics.CustomEvent("failLevel", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", Levels.Manager.CurrentLevel.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("failLevel", list);
    }

    public void OpenChest()
    {
        // Chests_Opening.OpenChest calls AddChestOpened before this, so the count already includes
        // the chest being opened and the first chest reports 1.
        Analytics.CustomEvent("openChest", new Dictionary<string, object>
        {
            {"numOpened", Core.PlayerStats.ChestsOpened }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("numOpened", Core.PlayerStats.ChestsOpened.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("openChest", list);
    }

    public void PurchaseChest(int gemsBeforePurchase)
    {
        // The gem figure comes from the caller; nothing here reads the gem balance.
        Analytics.CustomEvent("purchaseChest", new Dictionary<string, object>
        {
            {"gemsBefore", gemsBeforePurchase }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("gemsBefore", gemsBeforePurchase.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("purchaseChest", list);
    }

    public void BossBeaten()
    {
        // Same offset as WinLevel: CurrentLevel 8 is reported as level 7.
        Analytics.CustomEvent("bossBeaten", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel - 1 }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", (Levels.Manager.CurrentLevel - 1).ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("bossBeaten", list);
    }

    public void ContinueUsed()
    {
        // Incremented before logging, so the first continue of a level reports usedThisGame as 1.
        ContinuesThisLevel++;
        Analytics.CustomEvent("continueUsed", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel },
            {"usedThisGame", ContinuesThisLevel }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", Levels.Manager.CurrentLevel.ToString());
        list.Add("usedThisGame", ContinuesThisLevel.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("continueUsed", list);

        //call the facebook manager since it tracks the same event
        Core.FacebookManager.ContinueUsed();
        // A parameterless Adjust event follows the Unity, DavinciEvents and Facebook reports.
        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_EVENT_TOKEN");
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
    }

    public void LifeGained()
    {
        Analytics.CustomEvent("lifeGained", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", Levels.Manager.CurrentLevel.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("lifeGained", list);

        // Sends the same parameterless Adjust event as ContinueUsed.
        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_EVENT_TOKEN");
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
    }

    public void SlowMosBought(int gemsBeforePurchase)
    {
        Analytics.CustomEvent("slowMosBought", new Dictionary<string, object>
        {
            {"level", Levels.Manager.CurrentLevel },
            {"gemsBefore", gemsBeforePurchase }
        });

        var list = DavinciConnector.TrackVars.Create();
        list.Add("level", Levels.Manager.CurrentLevel.ToString());
        list.Add("gemsBefore", gemsBeforePurchase.ToString());
        Spitfire.Instance.DavinciEvents.LogCustomEvent("slowMosBought", list);
    }

    public void PurchaseIAP(string id, decimal price, string currencyCode)
    {

        // Uses Unity's Transaction call instead of CustomEvent, then passes the same three
        // arguments to FacebookManager.
        Analytics.Transaction(id, price, currencyCode);
        Core.FacebookManager.PurchaseIAP(id, price, currencyCode);

        var list = DavinciConnector.TrackVars.Create();
        list.Add("productId", id);
        // The price goes in as a decimal rather than as a string like the other methods' numbers.
        list.Add("price", price);
        list.Add("currencyCode", currencyCode);
        Spitfire.Instance.DavinciEvents.LogCustomEvent("purchaseIAP", list);
    }

    public void AdBanner(bool wasClicked)
    {
        // Banner, interstitial and rewarded-video methods all log the one event name ShowAd and
        // differ only in ad_class; ad_info is clicked or view, and generated_rev is always true.
        string result = wasClicked ? "clicked" : "view";
        var list = DavinciConnector.TrackVars.Create();
        list.Add("ad_info", result);
        list.Add("ad_class", "banners");
        list.Add("generated_rev", true);
        Spitfire.Instance.DavinciEvents.LogCustomEvent("ShowAd", list);
    }

    public void AdInterstitial(bool wasClicked)
    {
        string result = wasClicked ? "clicked" : "view";
        var list = DavinciConnector.TrackVars.Create();
        list.Add("ad_info", result);
        list.Add("ad_class", "interstitials");
        list.Add("generated_rev", true);
        Spitfire.Instance.DavinciEvents.LogCustomEvent("ShowAd", list);
    }

    public void AdRewardedVideo(bool wasClicked)
    {
        string result = wasClicked ? "clicked" : "view";
        var list = DavinciConnector.TrackVars.Create();
        list.Add("ad_info", result);
        list.Add("ad_class", "videos");
        list.Add("generated_rev", true);
        Spitfire.Instance.DavinciEvents.LogCustomEvent("ShowAd", list);
    }
}
