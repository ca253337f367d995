/*
 * Tracks the current level and floor, shows floor progress in two text fields, and keeps a
 * continue flag that Reset sets and ContinueUsed clears. Reset fetches the floor count from the
 * difficulty component and zeroes the floor. SetLevel and NextLevel also select the boss asset
 * when the new level is a boss level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [SerializeField]
    private Text floorsDoneText;

    [SerializeField]
    private Text floorsToDoText;

    public int CurrentLevel { get; private set; }
    public int CurrentFloor { get; private set; }
    public int TotalFloors { get; private set; }
    public bool ContinueAvailable { get; private set; }

    private void Awake()
    {
        CurrentLevel = 0;
    }

    public void SetLevel(int level)
    {
        CurrentLevel = level;
        CheckBossLevel();
    }

    public void NextLevel()
    {
        CurrentLevel++;
        CheckBossLevel();
    }

    /// <summary>
    /// Runs after CurrentLevel changes, because both the boss test and the boss selection read it.
    /// </summary>
    private void CheckBossLevel()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            Levels.BossLevels.SetBossLevel();
        }
    }

    public void Reset()
    {
        TotalFloors = Levels.Difficulty.CalculateNumberOfFloors();
        CurrentFloor = 0;
        floorsToDoText.text = " / " + TotalFloors;
        floorsDoneText.text = CurrentFloor.ToString();
        ContinueAvailable = true;
    }

    public void ContinueUsed()
    {
        ContinueAvailable = false;
    }

    public void FloorDone()
    {
        CurrentFloor++;
        floorsDoneText.text = CurrentFloor.ToString();
    }

    public bool IsAllFloorsDone()
    {
        return CurrentFloor >= TotalFloors;
    }
}
