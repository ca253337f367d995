/*
 * Decides which levels are boss levels and which boss asset each one uses. Every frequency-th
 * level, counting from 1, is a boss level. SetBossLevel walks the boss list cyclically and raises
 * the multiplier for each full pass, and BossName appends a numeral for that pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels_BossLevels : MonoBehaviour
{
    [SerializeField]
    private List<BossLevel> bossLevelList;

    [SerializeField]
    private int frequency = 10; // each n other levels 

    public BossLevel CurrentBossLevel { get; private set; }
    public int Frequency { get { return frequency; } }

    public bool IsBossLevel()
    {
        return (Levels.Manager.CurrentLevel + 1) % frequency == 0;
    }

    /// <summary>
    /// True when the previous level was a boss level; also true at level 0.
    /// </summary>
    public bool IsBossLevelPreviously()
    {
        return Levels.Manager.CurrentLevel % frequency == 0;
    }

    public void SetBossLevel()
    {
        // Example with frequency 10 and 3 bosses: level 49 gives index 4, which wraps once to 1
        // with multiplier 2.
        int index =  (Levels.Manager.CurrentLevel + 1) / frequency - 1;
        int multiplier = 1;
        while (index >= bossLevelList.Count)
        {
            index -= bossLevelList.Count;
            ++multiplier;
        }
        CurrentBossLevel = bossLevelList[index];
        CurrentBossLevel.SetMultiplier(multiplier);
    }

    public string BossName()
    {
        string ret = CurrentBossLevel.BossName;
        // Multipliers 2 to 10 get Roman numerals and anything above 10 a plain number; 1 adds
        // nothing.
        switch (CurrentBossLevel.Multipler)
        {
            case 2:
                ret += " II";
                break;
            case 3:
                ret += " III";
                break;
            case 4:
                ret += " IV";
                break;
            case 5:
                ret += " V";
                break;
            case 6:
                ret += " VI";
                break;
            case 7:
                ret += " VII";
                break;
            case 8:
                ret += " VIII";
                break;
            case 9:
                ret += " IX";
                break;
            case 10:
                ret += " X";
                break;
        }
        if (CurrentBossLevel.Multipler > 10)
        {
            ret += " " + CurrentBossLevel.Multipler.ToString();
        }
        return ret;
    }
}
