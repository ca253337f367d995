using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class FrontEndTests : GameTest
{
    private void Has(string line) { Assert.Contains(line, Output); }

    private void On(string name) { Assert.True(IsActive(name), name + " is not shown"); }

    private void Off(string name) { Assert.False(IsActive(name), name + " is shown"); }

    private void Shows(string name, string text) { Assert.Equal(text, Text(name)); }

    private bool Shown(string name, int n) { return Scene.FindAny(name, n).activeSelf; }

    private float ScreenX { get { return Get("ScreenManager.frontEndScreens").GetComponent<RectTransform>().anchorMin.x; } }

    /// <summary>From the front end: play, pause and restart (the level ends as lost).</summary>
    private void GiveUpLevel()
    {
        StartLevel();
        Click("Btn_Pause");
        Click("PauseMenu.restartObj");
        Wait(1);
    }

    /// <summary>A returning player wins the first boss level (LEVEL 10) and the level ends.</summary>
    private void WinBossLevel()
    {
        StartAt(9);
        Click("Btn_Play");
        Wait(4.5f);
        PlayLevel();
        Wait(2.5f);
    }

    /// <summary>Mouse down at FROM, moved to TO over five frames, up (fractions of the screen width).</summary>
    private static void Swipe(float from, float to)
    {
        for (int i = 0; i <= 5; i++)
        {
            Host.SetMouse(true, new Vector3((from + (to - from) * i / 5) * Screen.width, 960, 0));
            Host.Frame();
        }
        Host.SetMouse(false, new Vector3(to * Screen.width, 960, 0));
        Wait(2.5f);
    }

    /// <summary>Prices the four products in the store (before the game starts and sets the store up).</summary>
    private static void PriceStore(bool approve)
    {
        StoreStandIn.SetPrice("gems_small", 0.99m, "USD");
        StoreStandIn.SetPrice("gems_medium", 2.49m, "USD");
        StoreStandIn.SetPrice("gems_large", 6.99m, "USD");
        StoreStandIn.SetPrice("no_ads", 1.99m, "USD");
        StoreStandIn.ApprovePurchases = approve;
    }

    /// <summary>A chest for 100 gems: 50 gems, a new scheme, a slow-mo, saved; claim closes it; too few gems buy nothing.</summary>
    [Fact]
    public void ChestBoughtForGems()
    {
        StartAt(1, gems: 120);
        Click("Btn_ChestBuy");
        On("Chests_Opening.chestPopupObj");
        Shows("Chests_Opening.gemCountText", "+50");
        Assert.Equal(1, new[] { 2, 3 }.Count(n => !Shown("ShopItem.lockedObj", n)));
        On("ShopManager.blinkingSkinObj");
        Assert.Equal(2, Regex.Matches(SaveFile("ShopItemsData.txt"), "\"IsUnlocked\":true").Count);
        Shows("Btn_SlowMo.numRemainingText", "4");
        Assert.Contains("\"gems\":70,\"slowMoCount\":4", SaveFile("SaveData_v2.txt"));
        Click("Btn_ChestClaim");
        Wait(1);
        Off("Chests_Opening.chestPopupObj");
        Shows("GemManager.gemCounterText", "70");
        Click("Btn_ChestBuy");
        Off("Chests_Opening.chestPopupObj");
        Assert.Equal(70, Core.GemManager.Gems);
    }

    /// <summary>The level chest opens once its level is reached, the next one shows; Escape claims; counted, shown and saved.</summary>
    [Fact]
    public void ChestUnlockedByLevel()
    {
        StartAt(2);
        Shows("Chests_LevelUnlocks.unlockString", "COMPLETE LEVEL 2");
        Click("Btn_ChestLevelUnlock");
        On("Chests_Opening.chestPopupObj");
        Assert.Equal(50, Core.GemManager.Gems);
        Shows("Btn_SlowMo.numRemainingText", "4");
        Shows("Chests_LevelUnlocks.unlockString", "COMPLETE LEVEL 4");
        Assert.Contains("\"chestLevelUnlockIndex\":1", SaveFile("SaveData_v2.txt"));
        Escape();
        Off("Chests_Opening.chestPopupObj");
        Off("Btn_ChestLevelUnlock");
        Shows("PlayerStats.chestsOpenedText", "1");
        Assert.Contains("\"chestsOpened\":1", SaveFile("PlayerStats_v2.txt"));
    }

    /// <summary>A click picks an unlocked scheme (tick, new-skin marker, saved); a locked one ignores it.</summary>
    [Fact]
    public void ShopPicksUnlockedScheme()
    {
        WriteSave("ShopItemsData.txt", "{\"shopItems\":[{\"Id\":0,\"IsUnlocked\":true,\"IsActive\":true,\"IsSelectedOnce\":true},"
            + "{\"Id\":2,\"IsUnlocked\":true,\"IsActive\":false,\"IsSelectedOnce\":false}]}");
        StartAt(1);
        On("ShopManager.blinkingSkinObj");
        Click("ShopItem", 2);
        Assert.True(Shown("ShopItem.tickObject", 1));
        Assert.False(Shown("ShopItem.tickObject", 2));
        Click("ShopItem", 3);
        Assert.False(Shown("ShopItem.tickObject", 1));
        Assert.True(Shown("ShopItem.tickObject", 3));
        Off("ShopManager.blinkingSkinObj");
        Assert.Equal(2, Core.ColorManager.ActiveColorScheme.Id);
        Assert.Contains("\"IsActive\":false,\"IsSelectedOnce\":true},{\"Id\":2,\"IsUnlocked\":true,\"IsActive\":true,\"IsSelectedOnce\":true}",
            SaveFile("ShopItemsData.txt"));
    }

    /// <summary>Unpriced: "Unavailable", nothing bought; priced: prices shown, the four purchases declined unpaid.</summary>
    [Fact]
    public void StorePricesAndDeclinedPurchases()
    {
        StartAt(1);
        Shows("IAPProducts.smallGemsPriceText", "Unavailable");
        Shows("IAPProducts.noAdsPriceText", "Unavailable");
        Shows("IAPProducts.largeGemsValueText", "1000");
        Click("Btn_BuyGems.SmallGems");
        Has("BuyProductID FAIL. Not initialized.");
        PriceStore(false);
        StartAt(1);
        Shows("IAPProducts.smallGemsPriceText", "$0.99");
        Shows("IAPProducts.mediumGemsPriceText", "$2.49");
        Shows("IAPProducts.largeGemsPriceText", "$6.99");
        Shows("IAPProducts.noAdsPriceText", "$1.99");
        foreach (string type in new[] { "SmallGems", "MediumGems", "LargeGems", "NoAds" })
            Click("Btn_BuyGems." + type);
        Assert.Equal(4, Count("-> OnPurchaseFailed PaymentDeclined"));
        Assert.Equal(0, Core.GemManager.Gems);
        On("Btn_BuyGems.NoAds");
        Assert.Null(SaveFile("NoAds.txt"));
    }

    /// <summary>A paid purchase awards its gems (saved) or removes ads: saved, button and banner gone, no interstitial.</summary>
    [Fact]
    public void PaidPurchasesAwardGemsOrRemoveAds()
    {
        PriceStore(true);
        StartAt(2);
        Click("Btn_BuyGems.MediumGems");
        Assert.Equal(300, Core.GemManager.Gems);
        Assert.Contains("\"gems\":300", SaveFile("SaveData_v2.txt"));
        Click("Btn_BuyGems.NoAds");
        Assert.NotNull(SaveFile("NoAds.txt"));
        Assert.Null(Scene.FindAny("Btn_BuyGems.NoAds"));
        Has("[AdMob] BannerView.Destroy");
        Wait(120);
        GiveUpLevel();
        Assert.Equal(0, Count("InterstitialAd.Show"));
    }

    /// <summary>A banner at start; an interstitial at a level's end after two minutes, then not within 150 s; iOS ad ids on iOS.</summary>
    [Fact]
    public void BannerAndInterstitialBetweenLevels()
    {
        StartAt(2);
        Has("[AdMob] BannerView.LoadAd");
        GiveUpLevel();
        Assert.Equal(0, Count("InterstitialAd.Show"));
        Wait(120);
        GiveUpLevel();
        Assert.Equal(1, Count("InterstitialAd.Show"));
        GiveUpLevel();
        Assert.Equal(1, Count("InterstitialAd.Show"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Start();
        Has("[AdMob] MobileAds.Initialize YOUR_ADMOB_IOS_APP_ID");
        Has("[Unity Ads] Initialize YOUR_UNITY_ADS_IOS_GAME_ID");
    }

    /// <summary>No interstitial before the third level; winning the second brings one.</summary>
    [Fact]
    public void InterstitialWaitsForThirdLevel()
    {
        StartAt(1);
        Wait(120);
        GiveUpLevel();
        Assert.Equal(0, Count("InterstitialAd.Show"));
        StartLevel();
        PlayLevel();
        Wait(2.5f);
        Assert.Equal(1, Count("InterstitialAd.Show"));
    }

    /// <summary>The extra-life video grants a saved bonus life: timer instead of button (after a restart too), two lives lit.</summary>
    [Fact]
    public void ExtraLifeVideoGivesBonusLife()
    {
        StartAt(1);
        Click("Btn_ExtraLife");
        Wait(0.1f);
        Has("[Unity Ads] Show rewardedVideo -> Finished");
        Assert.NotNull(SaveFile("Lives_v2.txt"));
        Off("Btn_ExtraLife");
        Assert.Matches("^09:5\\d$", Text("StartScreen.timerText"));
        Start();
        Wait(0.1f);
        Off("Btn_ExtraLife");
        Assert.Matches("^09:5\\d$", Text("StartScreen.timerText"));
        StartLevel();
        On("LifeObject.1.group");
        On("LifeObject.2.group");
    }

    /// <summary>A saved bonus life that has run out leaves the button and one life.</summary>
    [Fact]
    public void ExpiredBonusLifeLeavesOneLife()
    {
        WriteSave("Lives_v2.txt", "{\"value\":" + DateTime.Now.AddMinutes(-1).ToFileTimeUtc() + "}");
        StartAt(1);
        On("Btn_ExtraLife");
        Off("StartScreen.lifeTimerGroup");
        StartLevel();
        On("LifeObject.1.group");
        Off("LifeObject.2.group");
    }

    /// <summary>Music and sound toggles switch mixer and off markers; saved at the next level end, back after a restart.</summary>
    [Fact]
    public void AudioTogglesSwitchMixerAndAreSaved()
    {
        StartAt(1);
        Click("Btn_ToggleAudio.Music");
        Has("[AudioMixer] musicVol = -80");
        On("Audio_Settings.musicOffGroup");
        Off("Audio_Settings.sfxOffGroup");
        Click("Btn_ToggleAudio.Sound");
        Has("[AudioMixer] sfxVol = -80");
        On("Audio_Settings.sfxOffGroup");
        GiveUpLevel();
        Assert.Contains("\"isMusicOn\":false,\"isSFXOn\":false", SaveFile("SaveData_v2.txt"));
        Start();
        Wait(0.1f);
        On("Audio_Settings.musicOffGroup");
        Click("Btn_ToggleAudio.Music");
        Assert.EndsWith("[AudioMixer] musicVol = 3\n[AudioMixer] sfxVol = -80\n", Output.Replace("\r", ""));
        Off("Audio_Settings.musicOffGroup");
    }

    /// <summary>Bottom buttons and swipes move between shop, home and stats, the marker following; past the last screen or under a third of it, a swipe moves nothing.</summary>
    [Fact]
    public void NavigationButtonsAndSwipesMoveScreens()
    {
        StartAt(1);
        Assert.Equal(-1f, ScreenX);
        On("Btn_FrontEndNavigation.Home.activeObj");
        Click("Btn_FrontEndNavigation.Shop");
        Wait(2.5f);
        Assert.Equal(0f, ScreenX);
        Off("Btn_FrontEndNavigation.Home.activeObj");
        Click("Btn_FrontEndNavigation.Stats");
        Wait(2.5f);
        Assert.Equal(-2f, ScreenX);
        On("Btn_FrontEndNavigation.Stats.activeObj");
        Swipe(0.2f, 0.7f);
        Assert.Equal(-1f, ScreenX);
        On("Btn_FrontEndNavigation.Home.activeObj");
        Swipe(0.7f, 0.2f);
        Assert.Equal(-2f, ScreenX);
        Swipe(0.7f, 0.2f);
        Swipe(0.5f, 0.7f);
        Assert.Equal(-2f, ScreenX);
    }

    /// <summary>Saved stats show; a won and a lost level add to them, shown and saved.</summary>
    [Fact]
    public void StatsCountPlayShownAndSaved()
    {
        WriteSave("PlayerStats_v2.txt", "{\"attempts\":3,\"successes\":1,\"fails\":2,\"bossesBeaten\":1,\"paintFired\":40,"
            + "\"floorsFilled\":10,\"chestsOpened\":2,\"timeInGame\":3600}");
        StartAt(0);
        Shows("PlayerStats.attemptsText", "3");
        Shows("PlayerStats.timeInGameText", "01:00:00");
        StartLevel();
        PlayLevel();
        int floors = 10 + int.Parse(Text("LevelManager.floorsDoneText"));
        int paint = 40 + Count("Audio_PaintSplat.fireSound plays");
        Wait(2.5f);
        GiveUpLevel();
        Shows("PlayerStats.attemptsText", "5");
        Shows("PlayerStats.successesText", "2");
        Shows("PlayerStats.failsText", "3");
        Shows("PlayerStats.bossesBeatenText", "1");
        Assert.Equal(paint.ToString(), Text("PlayerStats.paintFiredText"));
        Assert.Equal(floors.ToString(), Text("PlayerStats.floorsFilledText"));
        Shows("PlayerStats.chestsOpenedText", "2");
        Assert.Matches("^01:00:(0[1-9]|[1-5]\\d)$", Text("PlayerStats.timeInGameText"));
        Assert.Contains("{\"attempts\":5,\"successes\":2,\"fails\":3,\"bossesBeaten\":1,\"paintFired\":" + paint
            + ",\"floorsFilled\":" + floors + ",\"chestsOpened\":2,\"timeInGame\":36", SaveFile("PlayerStats_v2.txt"));
    }

    /// <summary>After a boss level the rating popup holds the front end; four stars, rate: store opened, saved.</summary>
    [Fact]
    public void RatingAfterBossLevel()
    {
        WinBossLevel();
        On("RateGamePopup");
        Off("Btn_Play");
        Shows("PlayerStats.bossesBeatenText", "1");
        Off("RateGamePopup.rateButtonObj");
        Click("RatingStar.4");
        On("RatingStar.4.filledObj");
        Off("RatingStar.5.filledObj");
        Click("RateGamePopup.rateButtonObj");
        Has("[Application] OpenURL market://details?id=com.example.painthit");
        Off("RateGamePopup");
        Assert.NotNull(SaveFile("HasRated.txt"));
        Wait(0.1f);
        On("Btn_Play");
    }

    /// <summary>Later and tint close it unsaved; three stars rate without the store; once rated, no popup.</summary>
    [Fact]
    public void RatingPopupClosingAndLowRating()
    {
        WinBossLevel();
        Click("RateGamePopup.laterButtonObj");
        Off("RateGamePopup");
        WinBossLevel();
        Click("RateGamePopup.fullScreenTintObj");
        Off("RateGamePopup");
        Assert.Null(SaveFile("HasRated.txt"));
        WinBossLevel();
        Click("RatingStar.3");
        Click("RateGamePopup.rateButtonObj");
        Assert.DoesNotContain("OpenURL", Output);
        Assert.NotNull(SaveFile("HasRated.txt"));
        WinBossLevel();
        Off("RateGamePopup");
    }

    /// <summary>Sign-in at start, the score reported at a level's end, the board on Btn_Leaderboard.</summary>
    [Fact]
    public void LeaderboardSignInScoreAndBoard()
    {
        StartAt(0);
        Has("[Social] Authenticate: signed in");
        StartLevel();
        PlayLevel();
        string score = Text("Scoring.ingameScore");
        Wait(2.5f);
        Has("[Leaderboard] ReportScore " + score + " to LEADERBOARD_ID");
        Click("Btn_Leaderboard");
        Assert.Contains("[Leaderboard] ShowLeaderboardUI\n[Leaderboard] LEADERBOARD_ID: " + score + "\n", Output.Replace("\r", ""));
    }

    /// <summary>A new player gets the terms and is registered; Btn_DataManagement opens data management for that user, and a returning start keeps that user.</summary>
    [Fact]
    public void TermsForNewPlayerAndDataManagement()
    {
        Start();
        Wait(0.1f);
        Has("[MagCenter] TermsOfService.OpenForNewPlayer");
        string user = Regex.Match(Output, "AutoRegister accepted=true -> userId=(\\S+)").Groups[1].Value;
        Assert.NotEmpty(user);
        Click("Btn_DataManagement");
        Has("[MagCenter] DataManagement.Open userId=" + user);

        Start();
        Wait(0.1f);
        Assert.Equal(1, Count("TermsOfService.OpenForNewPlayer"));
        Assert.Equal(1, Count("User.AutoRegister"));
        Click("Btn_DataManagement");
        Assert.Equal(2, Count("[MagCenter] DataManagement.Open userId=" + user));
    }

    /// <summary>App start, level start, slow-mo purchase, continue, win, boss, chest, life, fail and IAP events reach their services.</summary>
    [Fact]
    public void AnalyticsEventsReachTheirServices()
    {
        PriceStore(true);
        StartAt(9, gems: 400, slowMos: 0);
        Has("[Davinci] LogEvent AppStart");
        Click("Btn_Play");
        Wait(4.5f);
        Has("[Davinci] LogCustomEvent startLevel level=9");
        Click("Btn_SlowMo");
        Click("BoostPopup.buttonObj");
        Has("[Davinci] LogCustomEvent slowMosBought level=9 gemsBefore=400");
        Fire();
        Fire(atPainted: true);
        Wait(1.5f);
        Click("TryAgainPopup.continueObj");
        Has("[Davinci] LogCustomEvent ShowAd ad_info=view ad_class=videos");
        Has("[Unity Analytics] CustomEvent continueUsed level=9 usedThisGame=1");
        Has("[Facebook] LogAppEvent continueUsed");
        Has("[Adjust] trackEvent ADJUST_EVENT_TOKEN");
        PlayLevel();
        Wait(2.5f);
        Has("[Davinci] LogCustomEvent winLevel level=9 continues=1");
        Has("[Davinci] LogCustomEvent bossBeaten level=9");
        Click("RateGamePopup.laterButtonObj");
        Wait(0.1f);
        int gems = Core.GemManager.Gems;
        Click("Btn_ChestBuy");
        Has("[Davinci] LogCustomEvent purchaseChest gemsBefore=" + gems);
        Has("[Unity Analytics] CustomEvent openChest numOpened=1");
        Click("Btn_ChestClaim");
        Click("Btn_ExtraLife");
        Has("[Davinci] LogCustomEvent lifeGained level=10");
        GiveUpLevel();
        Has("[Davinci] LogCustomEvent failLevel level=10");
        Click("Btn_BuyGems.SmallGems");
        Has("[Unity Analytics] Transaction gems_small 0.99 USD");
        Has("[Facebook] LogPurchase 0.99 USD purchase_id=gems_small");
        Has("[Davinci] LogCustomEvent purchaseIAP productId=gems_small price=0.99 currencyCode=USD");
        Assert.DoesNotContain("Exception", Output);
    }

    /// <summary>Coming back from a pause reports the app as active to Facebook again.</summary>
    [Fact]
    public void ResumeReportsAppActive()
    {
        StartAt(1);
        Assert.Equal(1, Count("[Facebook] ActivateApp"));
        Host.ApplicationPause(true);
        Assert.Equal(1, Count("[Facebook] ActivateApp"));
        Host.ApplicationPause(false);
        Assert.Equal(2, Count("[Facebook] ActivateApp"));
    }
}
