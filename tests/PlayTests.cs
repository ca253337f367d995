/*
 * The tests drive the game through the GameTest base. Each test writes save files, starts a new
 * process of the game on them, clicks, presses and waits in 60-per-second frames, then checks
 * on-screen texts, which objects are active, the Core services and the files the game saved back.
 * The helpers here build saves, read live state (painted sections, spin speed, whether the tower
 * turns) and end a level as lost through the pause menu. A test's state carries over between its
 * own restarts only through the save folder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Level 0 is shown as LEVEL 1. The save has no highScore, gems or chest keys, so those start
    /// at whatever the game loads for missing keys.
    /// </summary>
    private const string LevelOne = "{\"level\":0,\"slowMoCount\":3,\"rapidFireCount\":3,\"isMusicOn\":true,\"isSFXOn\":true}";

    /// <summary>
    /// A property, so each read builds a fresh expiry five minutes ahead as a UTC file time. The
    /// returning test expects the life timer to read "04:" after its 3 s wait, and one bad hit
    /// spends this life (LivesRemaining goes to 0).
    /// </summary>
    private static string BonusLife { get { return "{\"value\":" + DateTime.Now.AddMinutes(5).ToFileTimeUtc() + "}"; } }

    /// <summary>
    /// Counts the paint models that are showing. A single good hit is expected to add exactly one.
    /// </summary>
    private int Painted { get { return Scene.FindAll("CylinderSection.afterModel").Count; } }

    /// <summary>The material of the first painted section of the current floor.</summary>
    private Material FirstPaint { get { return Get("CylinderSection.paintModelRenderer").GetComponent<MeshRenderer>().material; } }

    /// <summary>
    /// Read by reflection from the spin service. A test samples it on one floor and compares it on
    /// the next.
    /// </summary>
    private static float Speed { get { return GameScene.GetField<float>(Core.SpinManager, "currentSpeed"); } }

    /// <summary>
    /// Samples the tower root's yaw, lets six frames pass and compares the two values exactly. With
    /// timeScale at 0 the yaw must not move, which is what the pause test relies on.
    /// </summary>
    private static bool Turning()
    {
        float angle = Core.CylinderManager.RootTransform.eulerAngles.y;
        Wait(0.1f);
        return angle != Core.CylinderManager.RootTransform.eulerAngles.y;
    }

    /// <summary>A returning player with that save presses Btn_Play and waits until the gun is ready.</summary>
    private void PlayFromFrontEnd(string save)
    {
        // Same steps as StartAt, but with raw JSON, so a test decides which keys the save has at
        // all.
        WriteSave("SaveData_v2.txt", save);
        Start();
        Wait(0.1f);
        StartLevel();
    }

    /// <summary>
    /// Escape opens the pause menu and its restart ends the level as lost. The pause test shows
    /// this adds one fail and returns to the front end with timeScale back at 1.
    /// </summary>
    private void GiveUp()
    {
        Escape();
        Click("PauseMenu.restartObj");
    }

    /// <summary>A new player sees LEVEL 1 and the terms, is taken into level 1 after 2.5 s, and the defaults are saved.</summary>
    [Fact]
    public void FirstStartTakesNewPlayerIntoLevelOne()
    {
        // No save is written, so the game sees a new player.
        Start();
        // At 2.3 s the front end is still up. By 3.0 s (after the next 0.7 s wait) the level start
        // screen has replaced it.
        Wait(2.3f);
        Assert.Equal("LEVEL 1", Text("GameFlow.levelText"));
        Assert.Contains("[MagCenter] TermsOfService.OpenForNewPlayer", Output);
        Assert.True(IsActive("Btn_Play"));
        Assert.False(IsActive("LevelStartSequence.levelStartScreen"));
        Wait(0.7f);
        Assert.False(IsActive("Btn_Play"));
        Assert.True(IsActive("LevelStartSequence.levelStartScreen"));
        Assert.Equal("LEVEL 1", Text("LevelStartSequence.levelText"));
        // The shop file is written on first start, with item 0 unlocked and active.
        Assert.Contains("{\"Id\":0,\"IsUnlocked\":true,\"IsActive\":true", SaveFile("ShopItemsData.txt"));
        Wait(2.5f);
        // The level is lost, so the save keeps level 0 alongside the defaults of 3 slow-mos and 3
        // rapid fires.
        GiveUp();
        Assert.Equal("{\"highScore\":0,\"gems\":0,\"slowMoCount\":3,\"rapidFireCount\":3,\"level\":0,\"chestLevelUnlockIndex\":0,\"isMusicOn\":true,\"isSFXOn\":true}",
            SaveFile("SaveData_v2.txt").Trim());
    }

    /// <summary>Every save file of a returning player comes back on the front end, and no level starts by itself.</summary>
    [Fact]
    public void ReturningStartRestoresEverySave()
    {
        // Level 4 is shown as LEVEL 5, and musicOn false shows the music-off group. In the stats
        // file, timeInGame 3725 s is 1 h, 2 min and 5 s, shown as "01:02:05".
        WriteSave("SaveData_v2.txt", "{\"highScore\":7,\"gems\":345,\"slowMoCount\":5,\"rapidFireCount\":2,\"level\":4,\"chestLevelUnlockIndex\":2,\"isMusicOn\":false,\"isSFXOn\":true}");
        WriteSave("ShopItemsData.txt", "{\"shopItems\":[{\"Id\":0,\"IsUnlocked\":true,\"IsActive\":false,\"IsSelectedOnce\":true},{\"Id\":1,\"IsUnlocked\":true,\"IsActive\":true,\"IsSelectedOnce\":true}]}");
        WriteSave("NoAds.txt", "{\"noAds\":true}");
        WriteSave("PlayerStats_v2.txt", "{\"attempts\":12,\"fails\":7,\"paintFired\":80,\"timeInGame\":3725}");
        WriteSave("Lives_v2.txt", BonusLife);
        WriteSave("HasRated.txt", "{\"hasRatedGame\":true}");
        Start();
        // This wait is longer than the new player's automatic start, so it checks that a returning
        // player stays on the front end.
        Wait(3);
        Assert.Equal("LEVEL 5", Text("GameFlow.levelText"));
        Assert.Equal("345", Text("GemManager.gemCounterText"));
        Assert.Equal("5", Text("Btn_SlowMo.numRemainingText"));
        Assert.Equal("2", Text("Btn_RapidFire.numRemainingText"));
        Assert.Equal("COMPLETE LEVEL 6", Text("Chests_LevelUnlocks.unlockString"));
        Assert.Equal("7", Text("Scoring.bestScoreDisplay"));
        Assert.True(IsActive("Audio_Settings.musicOffGroup"));
        Assert.False(IsActive("Audio_Settings.sfxOffGroup"));
        // The ticks follow the shop file's order: the first item is saved inactive and the second
        // active.
        Assert.False(Scene.FindAny("ShopItem.tickObject", 1).activeSelf);
        Assert.True(Scene.FindAny("ShopItem.tickObject", 2).activeSelf);
        // With noAds true the banner is destroyed and the no-ads button is gone from the scene.
        Assert.Contains("[AdMob] BannerView.Destroy", Output);
        Assert.Null(Scene.FindAny("Btn_BuyGems.NoAds"));
        Assert.Equal("12", Text("PlayerStats.attemptsText"));
        Assert.Equal("7", Text("PlayerStats.failsText"));
        Assert.Equal("01:02:05", Text("PlayerStats.timeInGameText"));
        Assert.True(IsActive("StartScreen.lifeTimerGroup"));
        Assert.StartsWith("04:", Text("StartScreen.timerText"));
        Assert.True(Core.RatingManager.HasRatedGame);
        Assert.True(IsActive("Btn_Play"));
        Assert.False(Core.GameFlow.IsGameRunning);
    }

    /// <summary>Btn_Play, start screen, turning tower, good hits floor by floor, faster floors, win popup and the next level.</summary>
    [Fact]
    public void PlayingALevelWinsItAndMovesOn()
    {
        WriteSave("SaveData_v2.txt", LevelOne);
        Start();
        Wait(0.1f);
        Click("Btn_Play");
        Wait(0.5f);
        Assert.True(IsActive("LevelStartSequence.levelStartScreen"));
        Assert.False(IsActive("LevelStartSequence.levelStartBoss"));
        Assert.Equal("3", Text("LevelStartSequence.goalText"));
        // The gun is ready and the tower turning after this wait. The tutorial stays until the
        // first good hit.
        Wait(6);
        Assert.True(Turning());
        Assert.True(IsActive("ScreenManager.tutorialObj"));
        float speed = Speed;
        Fire();
        // Each good hit spends one of the floor's three bullets and adds one to the score.
        Assert.Equal(2, Core.BulletManager.BulletsRemaining);
        Assert.False(IsActive("ScreenManager.tutorialObj"));
        Assert.Equal(1, Painted);
        Assert.Equal("1", Text("Scoring.ingameScore"));
        Fire();
        Fire();
        // Three good hits finish the floor. After 2 s the second cylinder is built and spins
        // faster.
        Assert.Equal("1", Text("LevelManager.floorsDoneText"));
        Wait(2);
        Assert.Equal(2, Core.CylinderManager.CylinderCount);
        Assert.True(Speed > speed);
        PlayLevel();
        Assert.Equal("LEVEL 1", Text("WinPopup.levelText"));
        // Winning saves the next level index, so the front end then shows LEVEL 2.
        Assert.Contains("\"level\":1,", SaveFile("SaveData_v2.txt"));
        Wait(3);
        Assert.Equal("LEVEL 2", Text("GameFlow.levelText"));
        // Paint fired counts every shot over the whole level: twelve here.
        Assert.Equal("12", Text("PlayerStats.paintFiredText"));
    }

    /// <summary>A bad hit first costs the bonus life (bullet back, section repainted); the next one shows the lose screen, Escape goes back.</summary>
    [Fact]
    public void BadHitCostsTheBonusLifeThenLosesTheLevel()
    {
        WriteSave("Lives_v2.txt", BonusLife);
        PlayFromFrontEnd(LevelOne);
        // The first hit paints a section so there is a painted one to hit badly.
        Fire();
        Fire(atPainted: true);
        // The bonus life gives the bad shot's bullet back, so two remain after one good and one
        // bad shot. The section shows BadHitMaterial for less than 0.3 s.
        Assert.Equal(2, Core.BulletManager.BulletsRemaining);
        Assert.Same(Core.ColorManager.BadHitMaterial, FirstPaint);
        Wait(0.3f);
        Assert.NotSame(Core.ColorManager.BadHitMaterial, FirstPaint);
        Assert.Equal(0, Core.Lives.LivesRemaining);
        Fire();
        Assert.Equal("2", Text("Scoring.ingameScore"));
        // With no life left, this bad hit loses the level, and the popup is up 1.1 s later.
        Fire(atPainted: true);
        Wait(1.1f);
        Assert.Equal("LEVEL 1", Text("TryAgainPopup.levelText"));
        Assert.True(IsActive("TryAgainPopup.restartObj") && IsActive("TryAgainPopup.continueObj") && IsActive("TryAgainPopup.backObj"));
        // Escape on the popup returns to the front end and counts one fail.
        Escape();
        Assert.False(IsActive("TryAgainPopup"));
        Assert.True(IsActive("Btn_Play"));
        Assert.Equal("1", Text("PlayerStats.failsText"));
    }

    /// <summary>Continue plays a rewarded video and resumes from the bad hit; a second loss offers no continue.</summary>
    [Fact]
    public void ContinueResumesTheLevelOncePerLevel()
    {
        // No lives file is written, so the first bad hit loses at once.
        PlayFromFrontEnd(LevelOne);
        Fire();
        Fire(atPainted: true);
        Wait(1.1f);
        // Continue shows a finished rewarded video, repaints the section, returns the bullet and
        // restarts the spin.
        Click("TryAgainPopup.continueObj");
        Assert.Contains("[Unity Ads] Show rewardedVideo -> Finished", Output);
        Assert.False(IsActive("TryAgainPopup"));
        Assert.NotSame(Core.ColorManager.BadHitMaterial, FirstPaint);
        Assert.Equal(2, Core.BulletManager.BulletsRemaining);
        Assert.Equal(0, Core.Lives.LivesRemaining);
        Assert.True(Turning());
        Fire();
        Assert.Equal("2", Text("Scoring.ingameScore"));
        Fire(atPainted: true);
        Wait(1.1f);
        Assert.True(IsActive("TryAgainPopup"));
        // The continue is used up for this level, so the second loss hides its button.
        Assert.False(IsActive("TryAgainPopup.continueObj"));
    }

    /// <summary>Btn_Pause or Escape stops time; continue or the background resume it; restart ends the level as lost.</summary>
    [Fact]
    public void PauseStopsTimeUntilResumedOrRestarted()
    {
        PlayFromFrontEnd(LevelOne);
        // Btn_Pause and Escape both open the menu with timeScale 0. Both continue and a click on
        // the background close it.
        Click("Btn_Pause");
        Assert.True(IsActive("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Turning());
        Click("PauseMenu.continueObj");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Turning());
        Escape();
        Assert.True(IsActive("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Click("PauseMenu.backgroundObj");
        Assert.False(IsActive("PauseMenu"));
        Assert.True(Turning());
        // Restarting from the pause menu restores timeScale and counts as a fail.
        GiveUp();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(IsActive("Btn_Play"));
        Assert.Equal("1", Text("PlayerStats.failsText"));
    }

    /// <summary>Slow-mo spends one, slows time and music pitch, a tap speeds it up, a second click cancels and refunds.</summary>
    [Fact]
    public void SlowMoSlowsTimeAndMusicUntilATapOrCancel()
    {
        PlayFromFrontEnd(LevelOne);
        AudioSource music = Scene.FindAny("Audio_Music.musicSource").GetComponent<AudioSource>();
        // Each use spends one charge. After 1 s, time runs below 0.9 and the music pitch is set to
        // the same value.
        Click("Btn_SlowMo");
        Assert.Equal("2", Text("Btn_SlowMo.numRemainingText"));
        Wait(1);
        Assert.True(Time.timeScale < 0.9f, "time scale " + Time.timeScale);
        Assert.Equal(Time.timeScale, music.pitch);
        // A good hit ends the slow-mo: within 2 s both time and pitch are back at 1.
        Fire();
        Wait(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, music.pitch);
        Click("Btn_SlowMo");
        Assert.Equal("1", Text("Btn_SlowMo.numRemainingText"));
        Wait(1);
        // A second click while it runs cancels it and gives the charge back (1 back to 2).
        Click("Btn_SlowMo");
        Assert.Equal("2", Text("Btn_SlowMo.numRemainingText"));
        Wait(2);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>With no slow-mos the boost popup sells 3 for 150 gems, and nothing with fewer gems.</summary>
    [Fact]
    public void BoostPopupSellsSlowMosOnlyForEnoughGems()
    {
        // 200 gems and no charges, so the power-up buttons open the boost popup instead.
        PlayFromFrontEnd("{\"gems\":200,\"slowMoCount\":0,\"rapidFireCount\":0,\"isMusicOn\":true,\"isSFXOn\":true}");
        Click("Btn_SlowMo");
        Assert.True(IsActive("BoostPopup"));
        // The purchase costs 150 gems (200 to 50), gives 3 slow-mos and is saved at once.
        Click("BoostPopup.buttonObj");
        Wait(1);
        Assert.False(IsActive("BoostPopup"));
        Assert.Equal("3", Text("Btn_SlowMo.numRemainingText"));
        Assert.Equal("50", Text("GemManager.gemCounterText"));
        Assert.Contains("\"gems\":50,\"slowMoCount\":3,", SaveFile("SaveData_v2.txt"));
        Click("Btn_RapidFire");
        // With 50 gems the purchase does not go through: the popup stays and gems and charges are
        // unchanged.
        Click("BoostPopup.buttonObj");
        Assert.True(IsActive("BoostPopup"));
        Assert.Equal(50, Core.GemManager.Gems);
        Assert.Equal(3, PowerUps.PowerUpsManager.SlowMoCount);
    }

    /// <summary>Rapid fire spends one and empties the floor's bullets with no presses.</summary>
    [Fact]
    public void RapidFireEmptiesTheFloorWithoutPresses()
    {
        // One charge fires all three of the floor's bullets within 0.5 s, each a good hit.
        PlayFromFrontEnd(LevelOne);
        Click("Btn_RapidFire");
        Assert.Equal("2", Text("Btn_RapidFire.numRemainingText"));
        Wait(0.5f);
        Assert.Equal(0, Core.BulletManager.BulletsRemaining);
        Assert.Equal("3", Text("Scoring.ingameScore"));
        GiveUp();
        Assert.Equal("3", Text("PlayerStats.paintFiredText"));
    }

    /// <summary>+1 per good hit, a higher score becomes the saved best and stays, the score resets at the next start.</summary>
    [Fact]
    public void ScoreCountsGoodHitsAndKeepsTheBest()
    {
        // The saved best is 1, so two good hits (score 2) beat it.
        PlayFromFrontEnd("{\"highScore\":1,\"level\":0,\"slowMoCount\":3,\"isMusicOn\":true,\"isSFXOn\":true}");
        Assert.Equal("1", Text("Scoring.bestScoreDisplay"));
        Fire();
        Fire();
        Assert.Equal("2", Text("Scoring.ingameScore"));
        GiveUp();
        Assert.Equal("2", Text("Scoring.bestScoreDisplay"));
        // highScore is the first key of the saved JSON, so the new best is written as soon as the
        // level ends.
        Assert.StartsWith("{\"highScore\":2,", SaveFile("SaveData_v2.txt"));
        Click("Btn_Play");
        // Btn_Play resets the in-game score at once, before the start sequence ends.
        Assert.Equal("0", Text("Scoring.ingameScore"));
        Wait(3.5f);
        Fire();
        // A score of 1 does not beat 2, so the best and the save stay at 2.
        GiveUp();
        Assert.Equal("2", Text("Scoring.bestScoreDisplay"));
        Assert.StartsWith("{\"highScore\":2,", SaveFile("SaveData_v2.txt"));
    }

    /// <summary>The scheme picked in the shop colours the floors, each floor a step further through it.</summary>
    [Fact]
    public void FloorColoursStepThroughTheShopsScheme()
    {
        // Two unlocked items, Id 0 active. Clicking the second ShopItem selects scheme 1 before
        // the level starts.
        WriteSave("ShopItemsData.txt", "{\"shopItems\":[{\"Id\":0,\"IsUnlocked\":true,\"IsActive\":true,\"IsSelectedOnce\":true},{\"Id\":1,\"IsUnlocked\":true,\"IsActive\":false,\"IsSelectedOnce\":true}]}");
        WriteSave("SaveData_v2.txt", LevelOne);
        Start();
        Wait(0.1f);
        Click("ShopItem", 2);
        StartLevel();
        List<Color> colors = Scene.ColorSchemes[1].ColorList;
        Assert.Same(Scene.ColorSchemes[1], Core.ColorManager.ActiveColorScheme);
        Assert.Equal(colors[0], Core.ColorManager.CurrentColor());
        Fire();
        Fire();
        Fire();
        Wait(2);
        // One finished floor moves the current colour a third of the way from the scheme's first
        // colour to its second.
        Assert.Equal(Color.Lerp(colors[0], colors[1], 1f / 3), Core.ColorManager.CurrentColor());
    }

    /// <summary>A boss level shows the boss screen, name (numbered on repeats), floor count and boss colours; the next level is normal again.</summary>
    [Fact]
    public void BossLevelShowsTheBossScreenAndScheme()
    {
        // Level index 19 is a boss level: the front end shows the boss button and the start shows
        // the boss screen.
        WriteSave("SaveData_v2.txt", "{\"level\":19,\"isMusicOn\":true,\"isSFXOn\":true}");
        Start();
        Wait(0.1f);
        Assert.True(IsActive("GameFlow.bossButtonObj"));
        Click("Btn_Play");
        Wait(1);
        Assert.True(IsActive("LevelStartSequence.levelStartBoss"));
        Assert.False(IsActive("LevelStartSequence.levelStartScreen"));
        // The name carries a numeral on a repeat of the boss. Level index 9 shows it without one.
        Assert.Equal("THE BIG TOWER II", Text("LevelStartSequence.bossNameText"));
        WriteSave("HasRated.txt", "{\"hasRatedGame\":true}");
        // A new process of the game: statics are cleared and the saves are read again.
        PlayFromFrontEnd("{\"level\":9,\"isMusicOn\":true,\"isSFXOn\":true}");
        Assert.Equal("THE BIG TOWER", Text("LevelStartSequence.bossNameText"));
        Assert.Equal("3", Text("LevelStartSequence.bossGoalText"));
        Assert.Same(Scene.BossColorScheme, Core.ColorManager.ActiveColorScheme);
        PlayLevel();
        Wait(3);
        // After the boss is won, the next level uses the normal start screen and the first colour
        // scheme.
        Click("Btn_Play");
        Wait(1);
        Assert.True(IsActive("LevelStartSequence.levelStartScreen"));
        Assert.Same(Scene.ColorSchemes[0], Core.ColorManager.ActiveColorScheme);
    }
}
