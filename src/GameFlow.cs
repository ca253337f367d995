/*
 * Drives one play session from loading to result. At start it shows a loading screen, restores all
 * saved data a frame later and shows the front end; after that, StartGame, EndGame and RestartGame
 * move play between the level and the front end. StartGame resets each per-level manager before
 * the intro runs. FinaliseGame, shared by EndGame and RestartGame, stops play and writes stats and
 * progress to disk. After a win, the level button refreshes only once any rating popup has closed,
 * and isGameRunning is set true only by StartGame and false only by FinaliseGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFlow : MonoBehaviour
{
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text bossLevelText;
    [SerializeField]
    private GameObject bossButtonObj;
    [SerializeField]
    private float buttonAnimWait;
    [SerializeField]
    private GameObject buttonLevelUpObj;
    [SerializeField]
    private GameObject loadingScreen;

    /// <summary>
    /// Read by other code through IsGameRunning; stays false until the first StartGame.
    /// </summary>
    private bool isGameRunning = false;
    public bool IsGameRunning
    {
        get { return isGameRunning; }
    }

	// Use this for initialization
	void Awake () 
    {
        // Asks the engine to run at 60 frames per second.
        Application.targetFrameRate = 60;
	}

    private void Start()
    {
        loadingScreen.SetActive(true);
        // The loading screen is activated first and the loads are deferred to a coroutine, so the
        // screen gets drawn before the file reads run.
        StartCoroutine(LoadAfterOneFrame());
    }

    private IEnumerator LoadAfterOneFrame()
    {
        // Taken before the first yield, so the 2.5 second intro wait includes the load time; a
        // slow load shortens the rest of the wait.
        float startTime = Time.time;
        yield return null;
        // True only when the main save file exists; this picks between the intro path and the
        // front end path below.
        bool saveDataExists = Core.SaveLoad.LoadGame();
        Core.SaveLoad.LoadShopItems();
        Core.SaveLoad.LoadNoAds();
        Core.SaveLoad.LoadPlayerData();
        Core.SaveLoad.LoadLives();
        Core.SaveLoad.LoadHasRated();

        yield return null;
        // Levels are shown one-based, so an index of 0 reads "LEVEL 1".
        levelText.text = "LEVEL " + (Levels.Manager.CurrentLevel + 1);
        bossLevelText.text = "LEVEL " + (Levels.Manager.CurrentLevel + 1);
        bossButtonObj.SetActive(Levels.BossLevels.IsBossLevel());
        Core.ScreenManager.ShowFrontEndScreens(true);
        // if the game doesnt already have save data insert a 2.5 second delay with no UI to introduce the game
        if (!saveDataExists)
        {
            // For example, if loading began at 0.4 s, this keeps yielding until Time.time reaches
            // 2.9 s.
            while (Time.time - 2.5f < startTime)
            {
                yield return null;
            }
            // On this path the game starts straight away and the loading screen is removed only
            // afterwards, so no front end is seen in between.
            StartGame();
            loadingScreen.SetActive(false);
        }
        else
        {
            loadingScreen.SetActive(false);
        }
    }

    public void StartGame()
    {
        Core.Scoring.ResetScore();

        isGameRunning = true;
        // The front end is hidden before the managers reset and the intro sequence runs.
        Core.ScreenManager.ShowFrontEndScreens(false);
        Levels.Manager.Reset();
        Core.GemManager.Reset();
        Core.BulletManager.Reset();
        Core.SpinManager.Reset();
        Core.CylinderManager.Reset();
        Core.AnalyticsManager.ResetContinues();
        Core.Lives.SetLivesForLevel();
        Core.ColorManager.EnterLevel();
        // kick off intro sequence
        Sequences.LevelStart.Run();
        buttonLevelUpObj.SetActive(false);
        // Counts the attempt and marks the start time that FinaliseGame later measures against
        // through SetEndTime.
        Core.PlayerStats.AddAttempt();
        Core.PlayerStats.SetStartTime();
    }

    public void EndGame(bool wasWon)
    {
        if (wasWon)
        {
            Core.PlayerStats.AddSuccess();

            if (Levels.BossLevels.IsBossLevelPreviously())
            {
                Core.PlayerStats.AddBossBeaten();

                // The rating popup is offered only after a boss win, only while the level index is
                // above 8, and only if the player has not already rated.
                if (Levels.Manager.CurrentLevel > 8 && !Core.RatingManager.HasRatedGame)
                {
                    Core.RatingManager.ShowPopup();
                }
            }
        }
        else
        {
            Core.PlayerStats.AddFail();

        }
        Core.PlayerStats.UpdateUI();
        // The score is reported before FinaliseGame, which only reads it for the best score check.
        Core.LeaderboardManager.AddNewScore();
        FinaliseGame();
        // The front end comes back only once this coroutine sees that no rating popup is showing.
        StartCoroutine(WaitUntilPopupsAreClosed(wasWon));
    }

    private IEnumerator WaitUntilPopupsAreClosed(bool wasWon)
    {
        while (Core.RatingManager.IsShowingRatingPopup())
        {
            yield return null;
        }
        Core.ScreenManager.ShowFrontEndScreens(true);

        if (wasWon)
        {
            StartCoroutine(DoLevelButtonUpdate());
        }
    }
    
    public void RestartGame()
    {
        // A restart counts as a fail for stats and analytics; the run is then closed out and a
        // fresh one begins without showing the front end.
        Core.PlayerStats.AddFail();
        FinaliseGame();
        StartGame();
    }

    private void FinaliseGame()
    {
        
        if (PowerUps.SlowMo.Active)
        {
            PowerUps.SlowMo.Cancel();
        }

        isGameRunning = false;
        Core.CylinderManager.RootTransform.gameObject.SetActive(true);
        Core.PaintGun.ShowLoadObject(false);
        // The end time is recorded before the stats are saved, so this run's seconds are included
        // in the file.
        Core.PlayerStats.SetEndTime();
        Core.SaveLoad.SavePlayerData();
        // The best score is updated before SaveGame, so a new high score is written in the same
        // save.
        Core.Scoring.CheckAgainstBestScore();
        Core.SaveLoad.SaveGame();
        Core.InterstitialVideos.TestInterstitial();
    }

    private IEnumerator DoLevelButtonUpdate()
    {
        Chests.LevelUnlock.CheckIfReadyToUnlock();
        // Holds the button change back by buttonAnimWait seconds, then shows the new level number
        // and boss state.
        yield return new WaitForSeconds(buttonAnimWait);
        buttonLevelUpObj.SetActive(true);
        levelText.text = "LEVEL " + (Levels.Manager.CurrentLevel + 1);
        bossLevelText.text = "LEVEL " + (Levels.Manager.CurrentLevel + 1);
        bossButtonObj.SetActive(Levels.BossLevels.IsBossLevel());
        AudioManager.LevelWin.PlayButtonChange();
    }
}
