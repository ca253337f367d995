/*
 * Computes per-level tuning from the level manager's current level and floor: speed, floor count,
 * bullet count and the difficulty range used by level data. Each calculation except the difficulty
 * range defers to the current boss asset on a boss level.
 */
using UnityEngine;

public class LevelDifficulty : MonoBehaviour
{
    [SerializeField]
    private float speedAtLevel1 = 150.0f;

    [SerializeField]
    private float speedIncrementPerFloor = 10.0f;

    [SerializeField]
    private float speedIncrementPerLevel = 20.0f;

    [SerializeField]
    private float speedDecrementAfterBossLevel = -10;

    [SerializeField]
    private float maximumSpeed = 500.0f;


    public float CalculateSpeed()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            return Levels.BossLevels.CurrentBossLevel.SpeedForFloor();
        }

        float speed = speedAtLevel1;

        speed += Levels.Manager.CurrentLevel * speedIncrementPerLevel;
        speed += Levels.Manager.CurrentFloor * speedIncrementPerFloor;
        // Integer division counts boss levels passed. With the defaults at level 25, floor 1 and
        // frequency 10: 150 + 500 + 10 - 20 = 640, which is then capped to 500.
        speed += Mathf.FloorToInt((Levels.Manager.CurrentLevel / Levels.BossLevels.Frequency)) * speedDecrementAfterBossLevel;

        speed = Mathf.Min(speed, maximumSpeed);

        return speed;
    }

    public int CalculateNumberOfFloors()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            return Levels.BossLevels.CurrentBossLevel.NumberOFFloors();
        }
        // Levels 0 and 1 get 3 and 4 floors; from level 2 on, the count is 4 plus level/5 rounded
        // up, so level 7 gives 4 + 2 = 6.
        if (Levels.Manager.CurrentLevel < 2)
        {
            return Levels.Manager.CurrentLevel + 3;
        }
        return 4 + Mathf.CeilToInt(Levels.Manager.CurrentLevel / 5.0f);
    }

    public int CalculateNumberOfBullets(LevelDataPreSplat splats)
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            return Levels.BossLevels.CurrentBossLevel.BulletsForFloor();
        }

        // Level 7, floor 1 gives 2 + 1 + 3 = 6, which is then capped at the layout's empty spaces.
        int value = Mathf.CeilToInt(Levels.Manager.CurrentLevel / 5.0f) + Levels.Manager.CurrentFloor + 3;

        if (splats.EmptySpaces < value)
        {
            value = splats.EmptySpaces;
        }

        return value;
    }

    public int CalculateMinDifficulty(int level, int floor)
    {
        return floor;
    }

    public int CalculateMaxDifficulty(int level, int floor)
    {
        if(floor == 0)
        {
            return 0;
        }

        int value = Mathf.CeilToInt((level + floor) / 2.0f);
        return Mathf.Max(1, value);
    }
}
