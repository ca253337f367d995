/*
 * Picks the rotation pattern and pre-splat layout for the current floor. On a boss level both come
 * from the current boss asset; otherwise a difficulty is drawn at random from the floor's range
 * and used to index or filter the serialized lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData : MonoBehaviour
{
    [SerializeField]
    private List<LevelDataRotation> _rotationList;

    [SerializeField]
    private List<LevelDataPreSplat> _preSplatList;

    public LevelDataRotation GetRotation()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            return Levels.BossLevels.CurrentBossLevel.RotationForFloor();
        }

        int minDifficulty = Levels.Difficulty.CalculateMinDifficulty(Levels.Manager.CurrentLevel, Levels.Manager.CurrentFloor);
        int maxDifficulty = Levels.Difficulty.CalculateMaxDifficulty(Levels.Manager.CurrentLevel, Levels.Manager.CurrentFloor);

        // A range narrower than 5 is widened downward once the maximum reaches 10; for example,
        // min 9 and max 11 becomes 6 to 11.
        if (maxDifficulty - minDifficulty < 5 && maxDifficulty >= 10)
        {
            minDifficulty = maxDifficulty - 5;
        }

        // The int overload of Random.Range excludes its upper bound, so the + 1 makes
        // maxDifficulty reachable.
        int value = Random.Range(minDifficulty, maxDifficulty + 1);

        // Difficulties beyond the end of the list clamp to its last rotation.
        if(value >= _rotationList.Count)
        {
            value = _rotationList.Count - 1;
        }

        return _rotationList[value];
    }

    public LevelDataPreSplat GetPreSplats()
    {
        if (Levels.BossLevels.IsBossLevel())
        {
            return Levels.BossLevels.CurrentBossLevel.PreSplatsForFloor();
        }

        int minDifficulty = Levels.Difficulty.CalculateMinDifficulty(Levels.Manager.CurrentLevel, Levels.Manager.CurrentFloor);
        int maxDifficulty = Levels.Difficulty.CalculateMaxDifficulty(Levels.Manager.CurrentLevel, Levels.Manager.CurrentFloor);

        if(maxDifficulty - minDifficulty < 5 && maxDifficulty >= 10)
        {
            minDifficulty = maxDifficulty - 5;
        }

        int value = Random.Range(minDifficulty, maxDifficulty + 1);

        // Difficulties 0 and 1 map to fixed layouts; higher ones choose randomly among entries
        // from index 2 on whose filled-space count is at most the difficulty.
        if(value == 0)
        {
            return _preSplatList[0];
        }
        if(value == 1)
        {
            return _preSplatList[1];
        }

        List<LevelDataPreSplat> randomList = new List<LevelDataPreSplat>();

        for (int i = 2;  i < _preSplatList.Count; i ++)
        {
            if(_preSplatList[i].NumberOfFilledSpaces <= value)
            {
                randomList.Add(_preSplatList[i]);
            }
        }

        int random = Random.Range(0, randomList.Count);

        return randomList[random];
    }
}
