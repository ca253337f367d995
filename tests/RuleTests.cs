/*
 * Tests the game's rules by driving the built scene through the shared test helpers: each test
 * puts the game in a known state, calls game code directly or clicks scene objects, then checks
 * returned values, on-screen text, logged output and save files. Most tests first call StartAt,
 * which may take the level, gems and power-up counts. Tests that need a running level go through
 * PlayFromFrontEnd instead. The private helpers At, Mouse, Hold and Paid set the level and floor,
 * feed pointer input frame by frame, and build store purchase events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on, through the built scene.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Calls FloorDone once per requested floor after SetLevel and Reset, so At(6, 2) means level 6
    /// with two floors done.
    /// </summary>
    private static void At(int level, int floor)
    {
        Levels.Manager.SetLevel(level);
        Levels.Manager.Reset();
        for (int i = 0; i < floor; i++) Levels.Manager.FloorDone();
    }

    private void PlayFromFrontEnd()
    {
        // StartLevel comes after StartAt, so the level is entered from the front end as a player
        // would enter it.
        StartAt();
        StartLevel();
    }

    /// <summary>
    /// The front-end screens sit side by side and move by anchor. These tests read -1 on the home
    /// screen and 0 on the shop screen.
    /// </summary>
    private float ScreenPosition { get { return Scene.FindAny("ScreenManager.frontEndScreens").GetComponent<RectTransform>().anchorMin.x; } }

    private static void Mouse(bool held, float x)
    {
        // x is a fraction of the screen width and the height is fixed at 500 pixels. Advancing one
        // frame per call lets the game read each mouse state.
        Host.SetMouse(held, new Vector3(x * Screen.width, 500, 0));
        Host.Frame();
    }

    /// <summary>Presses at one fraction of the screen's width and moves to another, still held.</summary>
    private static void Hold(float from, float to)
    {
        // Takes 21 evenly spaced samples and ends exactly on the target. For example, Hold(0.5,
        // 0.42) moves 0.004 of the width per frame.
        for (int i = 0; i <= 20; i++) Mouse(true, from + (to - from) * i / 20);
    }

    private class Listener : IStoreListener
    {
        public IStoreController Controller;
        /// <summary>
        /// Keeps the controller so Paid can look up its product. The other callbacks ignore their
        /// input, and ProcessPurchase reports Complete.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) { Controller = controller; }
        public void OnInitializeFailed(InitializationFailureReason error) { }
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) { return PurchaseProcessingResult.Complete; }
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) { }
    }

    /// <summary>A paid purchase of that product id, as the store hands it to the game.</summary>
    private static PurchaseEventArgs Paid(string id)
    {
        StoreStandIn.SetPrice(id, 0.99m, "USD");
        Listener listener = new Listener();
        // Paid reads listener.Controller on the next line, so initialization must have called
        // OnInitialized before Initialize returns, or Controller is null.
        UnityPurchasing.Initialize(listener, ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).AddProduct(id, ProductType.Consumable));
        return new PurchaseEventArgs(listener.Controller.products.WithID(id));
    }

    /// <summary>Floors, bullets and speed by level and floor, with the boss level's own values.</summary>
    [Fact]
    public void LevelDifficulty_FloorsBulletsSpeed()
    {
        StartAt();
        LevelDifficulty d = Levels.Difficulty;
        // Both level 2 and level 5 give 5 floors, and both 6 and 10 give 6. Level 9 is a boss
        // level and gets 3 floors.
        Assert.Equal(new[] { 3, 4, 5, 5, 6, 6, 3 }, new[] { 0, 1, 2, 5, 6, 10, 9 }.Select(l => { At(l, 0); return d.CalculateNumberOfFloors(); }));
        At(6, 2);
        Assert.Equal(7, d.CalculateNumberOfBullets(Scene.PreSplats[0]));
        At(60, 2);
        // The bullet count depends on level, floor and the pre-splat layout: level 6 floor 2 with
        // layout 0 gives 7, and level 60 floor 2 with layout 4 gives 14.
        Assert.Equal(14, d.CalculateNumberOfBullets(Scene.PreSplats[4]));
        // Speed rises with level and floor on normal levels, from 150 up to 500. Boss level 19
        // uses its own speeds, 300 then 340 on floor 1.
        Assert.Equal(new[] { 150f, 230f, 400f, 500f, 300f, 340f },
            new[] { (0, 0), (3, 2), (12, 2), (20, 2), (19, 0), (19, 1) }.Select(p => { At(p.Item1, p.Item2); return d.CalculateSpeed(); }));
    }

    /// <summary>A boss every tenth level; past the list's end the index wraps and the multiplier names it.</summary>
    [Fact]
    public void BossLevels_EveryTenthWithMultiplierAndNumerals()
    {
        StartAt();
        Levels_BossLevels b = Levels.BossLevels;
        At(8, 0);
        Assert.False(b.IsBossLevel());
        At(10, 0);
        // Level 10 follows boss level 9, so the "previously" check holds while the level itself is
        // not a boss.
        Assert.True(b.IsBossLevelPreviously());
        Assert.False(b.IsBossLevel());
        At(19, 0);
        Assert.True(b.IsBossLevel());
        Assert.Same(Scene.BossLevel, b.CurrentBossLevel);
        // Level 19 is the second boss, and its multiplier is 2.
        Assert.Equal(2, b.CurrentBossLevel.Multipler);
        string[] suffixes = { "", " II", " III", " IV", " V", " VI", " VII", " VIII", " IX", " X", " 11" };
        // Level i*10+9 is boss number i+1. The first boss has no suffix, bosses two to ten get
        // Roman numerals, and the eleventh gets " 11".
        Assert.Equal(suffixes.Select(s => "THE BIG TOWER" + s), suffixes.Select((s, i) => { At(i * 10 + 9, 0); return b.BossName(); }));
    }

    /// <summary>A shot empties the top bullet, none is shot with none left, a restore refills upward.</summary>
    [Fact]
    public void Bullets_ShootTopAndRestoreUpward()
    {
        StartAt();
        BulletManager b = Core.BulletManager;
        b.NewLevel(3);
        // The wait lets the three new bullet objects be built before the check reads them.
        Wait(0.2f);
        Transform group = Scene.FindAny("BulletManager.bulletGroup").transform;
        // Writes one character per bullet slot in child order: F when the slot's first child is
        // active, - when it is not.
        Func<string> filled = () => string.Concat(Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).GetChild(0).gameObject.activeSelf ? "F" : "-"));
        Assert.Equal("FFF", filled());
        b.ShootBullet();
        // The shot empties the last child, so the top bullet is the last one in the group.
        Assert.Equal("FF-", filled());
        // Four shots against two remaining bullets leave the count at 0, not -2.
        for (int i = 0; i < 3; i++) b.ShootBullet();
        Assert.Equal(0, b.BulletsRemaining);
        Assert.Equal("---", filled());
        b.RestoreBullets(2);
        Assert.Equal(2, b.BulletsRemaining);
        // Restoring two bullets fills the first two slots.
        Assert.Equal("FF-", filled());
    }

    /// <summary>No gems on the first floor, at most min(floor, 3), never on a pre-splat.</summary>
    [Fact]
    public void Gems_CountCappedAndNeverOnPreSplat()
    {
        StartAt();
        LevelDataPreSplat crowded = ScriptableObject.CreateInstance<LevelDataPreSplat>();
        // Takes pre-splat indices 0 to 15, so the only indices left for gems are 16 and 17.
        GameScene.SetField(crowded, "preSplats", Enumerable.Range(0, 16).ToList());
        At(2, 0);
        // Floor 0 places no gems, and floor 1 places exactly one.
        Assert.Empty(Core.GemManager.CalculateGemsToPlace(Scene.PreSplats[0]));
        At(2, 1);
        Assert.Single(Core.GemManager.CalculateGemsToPlace(Scene.PreSplats[0]));
        At(2, 5);
        // Gem placement is random, so the checks repeat 50 times. At floor 5 the count stays
        // between 1 and 3 with no duplicates, and gems land only on indices the crowded layout
        // left free.
        for (int i = 0; i < 50; i++)
        {
            Assert.InRange(Core.GemManager.CalculateGemsToPlace(Scene.PreSplats[0]).Distinct().Count(), 1, 3);
            List<int> gems = Core.GemManager.CalculateGemsToPlace(crowded);
            Assert.Equal(gems.Count, gems.Distinct().Count());
            Assert.All(gems, g => Assert.InRange(g, 16, 17));
        }
    }

    /// <summary>Each floor's colour steps toward the next base colour; past the list's end it starts again at the first.</summary>
    [Fact]
    public void Colors_StepThroughSchemeThenBackToFirst()
    {
        StartAt();
        List<Color> c = Scene.ColorSchemes[0].ColorList;
        // Each check places the game on the floor, generates the colour, then reads it.
        Func<int, Color> floor = f => { At(0, f); Core.ColorManager.GenerateColor(); return Core.ColorManager.CurrentColor(); };
        Assert.Equal(c[0], floor(0));
        // Each base colour lasts three floors, and t is the floor's position within that step:
        // floor 1 gives 1/3, floor 5 gives 2/3 between the second and third colours.
        Assert.Equal(Color.Lerp(c[0], c[1], 1 / 3f), floor(1));
        Assert.Equal(Color.Lerp(c[1], c[2], 2 / 3f), floor(5));
        // Floor 7 blends from the third colour back toward the first.
        Assert.Equal(Color.Lerp(c[2], c[0], 1 / 3f), floor(7));
        // Floor 13 gives the same colour as floor 1.
        Assert.Equal(Color.Lerp(c[0], c[1], 1 / 3f), floor(13));
    }

    /// <summary>A use returns the count left, -1 with none; buying takes 150 gems for 3 slow-mos, refused below 150.</summary>
    [Fact]
    public void PowerUps_UseAndBuy()
    {
        StartAt(gems: 149, slowMos: 2, rapidFires: 0);
        PowerUpsManager p = PowerUps.PowerUpsManager;
        PowerUpBase slowMo = Scene.FindAny("Btn_SlowMo").GetComponent<Btn_SlowMo>();
        // Starting with 2 slow-mos, the uses return 1, then 0, then -1 once none are left. Rapid
        // fire starts at 0 and returns -1 at once.
        Assert.Equal(new[] { 1, 0, -1 }, new[] { p.TryToUsePowerUp(slowMo), p.TryToUsePowerUp(slowMo), p.TryToUsePowerUp(slowMo) });
        Assert.Equal(-1, p.TryToUsePowerUp(Scene.FindAny("Btn_RapidFire").GetComponent<Btn_RapidFire>()));
        // 149 gems is one short of the 150 price, so the purchase is refused and nothing changes.
        Assert.False(p.TryToBuyPowerUp());
        Assert.Equal(149, Core.GemManager.Gems);
        Assert.Equal(0, p.SlowMoCount);
        Core.GemManager.AwardGems(51);
        // 149 + 51 = 200 gems. Buying leaves 50 gems and raises slow-mos from 0 to 3, and the new
        // count is written to the save.
        Assert.True(p.TryToBuyPowerUp());
        Assert.Equal(50, Core.GemManager.Gems);
        Assert.Equal(3, p.SlowMoCount);
        Assert.Contains("\"slowMoCount\":3", SaveFile("SaveData_v2.txt"));
    }

    /// <summary>Every save file comes back after a restart; the bonus life's end as the same local instant.</summary>
    [Fact]
    public void SaveLoad_EveryFileSurvivesRestart()
    {
        StartAt(level: 5, gems: 321, slowMos: 4, rapidFires: 1);
        Core.Scoring.SetHighScore(12);
        Chests.LevelUnlock.Load(2);
        AudioManager.Settings.ToggleMusic();
        // Each store has its own save call, made right after its state changes, so the restart
        // below can read every one back.
        Core.SaveLoad.SaveGame();
        Core.ShopManager.UnlockItem(Scene.ColorSchemes[2]);
        Core.AdManager.SetNoAds();
        Core.SaveLoad.SaveNoAds();
        Core.PlayerStats.LoadData(new PlayerStatsSave { attempts = 7, timeInGame = 3661 });
        Core.SaveLoad.SavePlayerData();
        Core.Lives.AwardTenMinuteLife();
        DateTime end = Core.Lives.ExtraLifeEndTime;
        // This save call is the only rating call made, yet HasRatedGame reads true after the
        // restart.
        Core.SaveLoad.SaveHasRated();

        // Restarts the game, and the short wait lets the loaded values reach the UI.
        Start();
        Wait(0.1f);
        // The level index 5 is shown as "LEVEL 6".
        Assert.Equal("LEVEL 6", Text("GameFlow.levelText"));
        Assert.Equal("321", Text("GemManager.gemCounterText"));
        Assert.Equal("12", Text("Scoring.bestScoreDisplay"));
        Assert.Equal(4, PowerUps.PowerUpsManager.SlowMoCount);
        Assert.Equal(2, Chests.LevelUnlock.NextIndexToUnlock);
        Assert.False(AudioManager.Settings.IsMusicOn);
        Assert.True(AudioManager.Settings.IsSFXOn);
        Assert.True(Core.ShopManager.IsItemUnlocked(Scene.ColorSchemes[2]));
        Assert.True(Core.AdManager.IsNoAds());
        Assert.Equal("7", Text("PlayerStats.attemptsText"));
        // 3661 s is 1 h, 1 min and 1 s.
        Assert.Equal("01:01:01", Text("PlayerStats.timeInGameText"));
        Assert.True(Core.RatingManager.HasRatedGame);
        Assert.Equal(end, Core.Lives.ExtraLifeEndTime);
        // The bonus life's end time comes back equal to the saved one and still of Local kind.
        Assert.Equal(DateTimeKind.Local, Core.Lives.ExtraLifeEndTime.Kind);
    }

    /// <summary>Interstitials from level index 2, the first after 120 s, then every 150 s, none once ads are removed.</summary>
    [Fact]
    public void Interstitials_LevelAndTimeRules()
    {
        StartAt(level: 2);
        InterstitialVideos ads = Core.InterstitialVideos;
        Func<int> shown = () => Count("[AdMob] InterstitialAd.Show");
        // At 119 s, the first interstitial is still too early.
        Wait(119);
        ads.TestInterstitial();
        Assert.Equal(0, shown());
        Wait(2);
        // At 121 s the time rule passes, but level index 1 is below the minimum of 2.
        Levels.Manager.SetLevel(1);
        ads.TestInterstitial();
        Assert.Equal(0, shown());
        Levels.Manager.SetLevel(2);
        ads.TestInterstitial();
        // The second call right after a shown ad is refused by the spacing rule.
        ads.TestInterstitial();
        Assert.Equal(1, shown());
        // 148 s after the first ad, another is still refused. After 3 more seconds, at 151 s, it
        // shows.
        Wait(148);
        ads.TestInterstitial();
        Assert.Equal(1, shown());
        Wait(3);
        ads.TestInterstitial();
        Assert.Equal(2, shown());
        Core.AdManager.SetNoAds();
        // Once ads are removed, nothing shows even after a full interval.
        Wait(151);
        ads.TestInterstitial();
        Assert.Equal(2, shown());
    }

    /// <summary>The bonus life counts only before its end time; a life is lost and added back.</summary>
    [Fact]
    public void Lives_BonusLifeUntilEndTime()
    {
        StartAt();
        Lives lives = Core.Lives;
        GameObject bonusIcon = Scene.FindAny("LifeObject.2.group");
        // An end time one minute ahead gives one life and shows its icon.
        lives.LoadData(DateTime.Now.AddMinutes(1));
        lives.SetLivesForLevel();
        Assert.Equal(1, lives.LivesRemaining);
        Assert.True(bonusIcon.activeSelf);
        lives.LoseLife();
        Assert.Equal(0, lives.LivesRemaining);
        lives.AddLife();
        Assert.Equal(1, lives.LivesRemaining);
        // An end time already one second past gives no lives and hides the icon.
        lives.LoadData(DateTime.Now.AddSeconds(-1));
        lives.SetLivesForLevel();
        Assert.Equal(0, lives.LivesRemaining);
        Assert.False(bonusIcon.activeSelf);
    }

    /// <summary>Saved shop items load by Id, not position; only unlocked ones are written.</summary>
    [Fact]
    public void Shop_LoadsByIdSavesUnlockedOnly()
    {
        // The save file is written before StartAt so that startup loads it. It lists only Id 2,
        // marked unlocked and active.
        WriteSave("ShopItemsData.txt", "{\"shopItems\":[{\"Id\":2,\"IsUnlocked\":true,\"IsActive\":true,\"IsSelectedOnce\":true}]}");
        StartAt();
        List<ColorScheme> s = Scene.ColorSchemes;
        Assert.True(Core.ShopManager.IsItemUnlocked(s[2]));
        Assert.False(Core.ShopManager.IsItemUnlocked(s[0]));
        // The active flag in the loaded item makes scheme 2 the active colour scheme.
        Assert.Same(s[2], Core.ColorManager.ActiveColorScheme);
        Core.ShopManager.UnlockItem(s[1]);
        // Only unlocked items are saved, in Id order. Locked scheme 0 is left out.
        Assert.Equal(new[] { 1, 2 }, Core.ShopManager.SaveAll().Select(i => i.Id));
        Assert.DoesNotContain("\"Id\":0", SaveFile("ShopItemsData.txt"));
        Assert.Contains("\"Id\":1", SaveFile("ShopItemsData.txt"));
    }

    /// <summary>Each gem pack adds its value; no-ads is bought once; an unknown product awards nothing.</summary>
    [Fact]
    public void Purchaser_ProcessPurchasePerProduct()
    {
        StartAt();
        Purchaser p = Core.Purchaser;
        // The small pack adds 100 gems. The medium and large packs together bring the total to
        // 1400.
        p.ProcessPurchase(Paid("gems_small"));
        Assert.Equal(100, Core.GemManager.Gems);
        p.ProcessPurchase(Paid("gems_medium"));
        p.ProcessPurchase(Paid("gems_large"));
        Assert.Equal(1400, Core.GemManager.Gems);
        Assert.Contains("\"gems\":1400", SaveFile("SaveData_v2.txt"));
        // Buying no-ads sets the flag and writes its own file.
        p.ProcessPurchase(Paid("no_ads"));
        Assert.True(Core.AdManager.IsNoAds());
        Assert.NotNull(SaveFile("NoAds.txt"));
        // A second no-ads purchase logs no second purchase event.
        p.ProcessPurchase(Paid("no_ads"));
        Assert.Equal(1, Count("LogCustomEvent purchaseIAP productId=no_ads"));
        // An unknown product id adds no gems and logs nothing.
        p.ProcessPurchase(Paid("gems_huge"));
        Assert.Equal(1400, Core.GemManager.Gems);
        Assert.Equal(0, Count("productId=gems_huge"));
    }

    /// <summary>Ad events log "clicked" for a click and "view" for a watched video.</summary>
    [Fact]
    public void Analytics_AdClickedOrViewed()
    {
        StartAt();
        // true logs "clicked" and false logs "view", shown here for banners and interstitials.
        Core.AnalyticsManager.AdBanner(true);
        Assert.Contains("[Davinci] LogCustomEvent ShowAd ad_info=clicked ad_class=banners", Output);
        Core.AnalyticsManager.AdInterstitial(false);
        Assert.Contains("[Davinci] LogCustomEvent ShowAd ad_info=view ad_class=interstitials", Output);
        // The extra-life button plays a rewarded video, which logs as a viewed video.
        Click("Btn_ExtraLife");
        Wait(0.1f);
        Assert.Contains("[Davinci] LogCustomEvent ShowAd ad_info=view ad_class=videos", Output);
    }

    /// <summary>A move under the drag threshold doesn't move the screens; a drag of 1.6 screens moves one.</summary>
    [Fact]
    public void Screens_DragThresholdAndOneScreenPerDrag()
    {
        StartAt();
        // A drag of 0.08 of the width stays below the threshold, so the home screen stays at -1.
        Hold(0.5f, 0.42f);
        Assert.Equal(-1f, ScreenPosition);
        Mouse(false, 0.42f);
        Click("Btn_FrontEndNavigation.Shop");
        // The wait lets the screen transition to the shop finish.
        Wait(2);
        Assert.Equal(0f, ScreenPosition);
        // A drag of 1.6 widths while held moves the screens with the pointer, to -1.6 within three
        // decimals.
        Hold(0.95f, -0.65f);
        Assert.Equal(-1.6f, ScreenPosition, 3);
        Mouse(false, -0.65f);
        // After release, the screens settle only one screen away at -1, the home screen, and its
        // nav button shows as active.
        Wait(2);
        Assert.Equal(-1f, ScreenPosition);
        Assert.True(IsActive("Btn_FrontEndNavigation.Home.activeObj"));
    }

    /// <summary>The level chest is ready at its unlock level; opening it moves on to the next.</summary>
    [Fact]
    public void ChestLevelUnlocks_ReadyAtLevelThenNext()
    {
        StartAt(level: 1);
        Assert.False(IsActive("Btn_ChestLevelUnlock"));
        // The label shows the chest's unlock level as "COMPLETE LEVEL 2" while the level index is
        // 1.
        Assert.Equal("COMPLETE LEVEL 2", Text("Chests_LevelUnlocks.unlockString"));
        Levels.Manager.SetLevel(2);
        // Readiness is checked again after SetLevel and before the button is clicked.
        Chests.LevelUnlock.CheckIfReadyToUnlock();
        Click("Btn_ChestLevelUnlock");
        Assert.Equal(1, Chests.LevelUnlock.NextIndexToUnlock);
        Assert.False(Chests.LevelUnlock.IsReadyToUnlock());
        // Opening the chest moves to index 1, whose label reads level 4, and the new index is
        // saved.
        Assert.Equal("COMPLETE LEVEL 4", Text("Chests_LevelUnlocks.unlockString"));
        Assert.Contains("\"chestLevelUnlockIndex\":1", SaveFile("SaveData_v2.txt"));
    }

    /// <summary>Resuming from the pause menu gives back slow-mo's time scale.</summary>
    [Fact]
    public void PauseMenu_RestoresTimeScaleBeforePause()
    {
        PlayFromFrontEnd();
        Click("Btn_SlowMo");
        // The wait lets slow-mo bring the time scale to 0.3.
        Wait(2.5f);
        Assert.Equal(0.3f, Time.timeScale);
        Click("Btn_Pause");
        Assert.Equal(0f, Time.timeScale);
        Click("PauseMenu.continueObj");
        // Continue restores 0.3, not 1, so the time scale from before the pause is kept.
        Assert.Equal(0.3f, Time.timeScale);
        Click("Btn_Pause");
        // Escape closes the pause menu and restores the same time scale.
        Escape();
        Assert.False(IsActive("PauseMenu"));
        Assert.Equal(0.3f, Time.timeScale);
    }

    /// <summary>Time in game shows every hour, past a day too.</summary>
    [Fact]
    public void PlayerStats_TimeInGameShowsAllHours()
    {
        StartAt();
        Core.PlayerStats.LoadData(new PlayerStatsSave { timeInGame = 90000 });
        // 90000 s shows as 25 hours, so the hours do not wrap at a day.
        Assert.Equal("25:00:00", Text("PlayerStats.timeInGameText"));
        Core.PlayerStats.LoadData(new PlayerStatsSave { timeInGame = 3599 });
        Assert.Equal("00:59:59", Text("PlayerStats.timeInGameText"));
    }

    /// <summary>The best score rises only when beaten, and shows.</summary>
    [Fact]
    public void Scoring_BestScoreOnlyWhenBeaten()
    {
        StartAt();
        Scoring s = Core.Scoring;
        s.SetHighScore(5);
        Assert.Equal("5", Text("Scoring.bestScoreDisplay"));
        s.ResetScore();
        // Each ChangeScore call adds one point, so the score here is 4.
        for (int i = 0; i < 4; i++) s.ChangeScore();
        s.CheckAgainstBestScore();
        // 4 does not beat 5, so the best score stays at 5.
        Assert.Equal(5, s.HighScore);
        Assert.Equal("4", Text("Scoring.scoreScreenScore"));
        for (int i = 0; i < 2; i++) s.ChangeScore();
        s.CheckAgainstBestScore();
        // 6 beats 5, so the best score rises and its display updates.
        Assert.Equal(6, s.HighScore);
        Assert.Equal("6", Text("Scoring.bestScoreDisplay"));
    }

    /// <summary>A used continue stays used until the level is reset.</summary>
    [Fact]
    public void LevelManager_ContinueOncePerLevel()
    {
        StartAt();
        LevelManager m = Levels.Manager;
        m.Reset();
        Assert.True(m.ContinueAvailable);
        m.ContinueUsed();
        // Finishing a floor does not bring the continue back; only Reset does.
        m.FloorDone();
        Assert.False(m.ContinueAvailable);
        m.Reset();
        Assert.True(m.ContinueAvailable);
    }

    /// <summary>Rapid fire stops when the floor is out of bullets; every effect's pitch follows the time scale.</summary>
    [Fact]
    public void RapidFire_StopsWithoutBullets_PitchFollowsTimeScale()
    {
        PlayFromFrontEnd();
        Click("Btn_SlowMo");
        Wait(2.5f);
        // Includes inactive objects, so all eight effect sources are found.
        List<AudioSource> sources = GameScene.Objects(true).Where(o => o.name.StartsWith("Audio_PaintSplat.") || o.name.StartsWith("Audio_EffectFX."))
            .Select(o => o.GetComponent<AudioSource>()).ToList();
        Assert.Equal(8, sources.Count);
        // Under slow-mo every source's pitch matches the 0.3 time scale. Turning slow-mo off
        // returns the pitch to 1.
        Assert.All(sources, s => Assert.Equal(0.3f, s.pitch));
        Click("Btn_SlowMo");
        Wait(2);
        Assert.All(sources, s => Assert.Equal(1f, s.pitch));
        Click("Btn_RapidFire");
        Assert.True(PowerUps.RapidFire.Active);
        // After a second of rapid fire the floor has no bullets left, and rapid fire has stopped
        // itself.
        Wait(1);
        Assert.False(Core.BulletManager.IsBulletsLeft);
        Assert.False(PowerUps.RapidFire.Active);
    }
}
