/*
 * Awake finds the scene's level components and publishes them in static fields that the other
 * level scripts read; these stay null until that Awake has run.
 */
using UnityEngine;

public class Levels : MonoBehaviour
{
    public static Levels_BossLevels BossLevels;
    public static LevelData Data;
    public static LevelDifficulty Difficulty;
    public static LevelManager Manager;

    private void Awake()
    {
        BossLevels = (Levels_BossLevels)FindObjectOfType(typeof(Levels_BossLevels));
        Data = (LevelData)FindObjectOfType(typeof(LevelData));
        Difficulty = (LevelDifficulty)FindObjectOfType(typeof(LevelDifficulty));
        Manager = (LevelManager)FindObjectOfType(typeof(LevelManager));
    }
}
