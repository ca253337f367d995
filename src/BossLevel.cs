/*
 * Asset holding one boss level's per-floor settings, with each list indexed by the level manager's
 * current floor. The floor count comes from the rotation list, so the other per-floor lists need
 * at least as many entries for every floor lookup to succeed. Multipler is set by the boss
 * selector and scales the per-floor speed.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "BossLevel")]
public class BossLevel : ScriptableObject
{
    [SerializeField]
    private string bossName;

    [SerializeField]
    private ColorScheme colorScheme;

    [SerializeField]
    private List<LevelDataRotation> rotationPatterns;

    [SerializeField]
    private List<LevelDataPreSplat> preSplats;

    [SerializeField]
    private List<float> speeds;

    [SerializeField]
    private List<int> bulletsPerFloor;

    public int Multipler { get; private set; }
    public string BossName { get { return bossName; } }

    public void SetMultiplier(int value)
    {
        Multipler = value;
    }

    public ColorScheme ColorScheme { get { return colorScheme; } }

    public float SpeedForFloor()
    {
        // Example: speeds[2] = 200 with Multipler 2 gives 400 on floor 2, and a Multipler never
        // set stays 0 and gives 0.
        return speeds[Levels.Manager.CurrentFloor] * Multipler;
    }

    public LevelDataRotation RotationForFloor()
    {
        return rotationPatterns[Levels.Manager.CurrentFloor];
    }

    public LevelDataPreSplat PreSplatsForFloor()
    {
        return preSplats[Levels.Manager.CurrentFloor];
    }

    public int NumberOFFloors()
    {
        return rotationPatterns.Count;
    }

    public int BulletsForFloor()
    {
        return bulletsPerFloor[Levels.Manager.CurrentFloor];
    }
}
