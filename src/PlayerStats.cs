/*
 * Holds lifetime play counters and total play time, fills the stats screen and hands the values to
 * SaveLoad. LoadData and SaveData copy all eight counters to and from PlayerStatsSave. Attempts,
 * successes, fails and bosses beaten also notify analytics. The Add methods don't refresh the
 * text, so the screen changes only when UpdateUI runs. Play time is added once per run, between
 * SetStartTime and SetEndTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    [SerializeField]
    private Text attemptsText;
    [SerializeField]
    private Text successesText;
    [SerializeField]
    private Text failsText;
    [SerializeField]
    private Text bossesBeatenText;
    [SerializeField]
    private Text paintFiredText;
    [SerializeField]
    private Text floorsFilledText;
    [SerializeField]
    private Text chestsOpenedText;
    [SerializeField]
    private Text timeInGameText;

    private int attempts;
    private int successes;
    private int fails;
    private int bossesBeaten;
    private int paintFired;
    private int floorsFilled;
    private int chestsOpened;
    /// <summary>
    /// Whole seconds summed across all runs.
    /// </summary>
    private int timeInGame;

    /// <summary>
    /// Time.time at the start of the current run, read by SetEndTime.
    /// </summary>
    private float startTime;

    public int ChestsOpened
    {
        get { return chestsOpened; }
    }

    public void LoadData(PlayerStatsSave playerStats)
    {
        attempts = playerStats.attempts;
        successes = playerStats.successes;
        fails = playerStats.fails;
        bossesBeaten = playerStats.bossesBeaten;
        paintFired = playerStats.paintFired;
        floorsFilled = playerStats.floorsFilled;
        chestsOpened = playerStats.chestsOpened;
        timeInGame = playerStats.timeInGame;

        // Refreshes the screen so the loaded values show without waiting for a run to end.
        UpdateUI();
    }

    public PlayerStatsSave SaveData()
    {
        // A new object is built on each call, so later counter changes don't alter one already
        // handed out.
        PlayerStatsSave playerStats = new PlayerStatsSave();

        playerStats.attempts = attempts;
        playerStats.successes = successes;
        playerStats.fails = fails;
        playerStats.bossesBeaten = bossesBeaten;
        playerStats.paintFired = paintFired;
        playerStats.floorsFilled = floorsFilled;
        playerStats.chestsOpened = chestsOpened;
        playerStats.timeInGame = timeInGame;

        return playerStats;
    }

    public void UpdateUI()
    {
        attemptsText.text = attempts.ToString();
        successesText.text = successes.ToString();
        failsText.text = fails.ToString();
        bossesBeatenText.text = bossesBeaten.ToString();
        paintFiredText.text = paintFired.ToString(); 
        floorsFilledText.text = floorsFilled.ToString();
        chestsOpenedText.text = chestsOpened.ToString();

        // time in game
        System.TimeSpan t = System.TimeSpan.FromSeconds(timeInGame);
        // Whole days count as hours, so 90,000 seconds (25 hours) shows as "25:00:00".
        timeInGameText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);

    }

    public void AddAttempt()
    {
        attempts++;
        Core.AnalyticsManager.StartGame();
    }

    public void AddSuccess()
    {
        successes++;
        Core.AnalyticsManager.WinLevel();
    }

    public void AddFail()
    {
        fails++;
        Core.AnalyticsManager.FailLevel();
    }

    public void AddBossBeaten()
    {
        bossesBeaten++;
        Core.AnalyticsManager.BossBeaten();
    }

    public void AddPaintFired()
    {
        paintFired++;   
    }

    public void AddFloorsFilled()
    {
        floorsFilled++;
    }

    public void AddChestOpened()
    {
        chestsOpened++;
    }

    public void SetStartTime()
    {
        startTime = Time.time;
    }

    public void SetEndTime()
    {
        // Each run is rounded to the nearest second: a start at 10.2 s and an end at 75.9 s adds
        // 66. A second SetEndTime without a new SetStartTime adds the span again.
        timeInGame += Mathf.RoundToInt(Time.time - startTime);
    }
}
