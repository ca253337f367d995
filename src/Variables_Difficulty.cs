/*
 * Holds inspector-set difficulty values: a start speed, the speed added per level, a maximum speed
 * (500 by default) and DifficultyLoopStart (2 by default). Each is exposed as a read-only
 * property.
 */
using UnityEngine;

public class Variables_Difficulty : MonoBehaviour
{
    [SerializeField] private float _startSpeed;
    [SerializeField] private float _speedIncrementPerLevel;
    [SerializeField] private float _maximumSpeed = 500f;
    [SerializeField] private int _difficultyLoopStart = 2;

    public float StartSpeed
    {
        get { return _startSpeed; }
    }

    public float SpeedIncrementPerLevel
    {
        get { return _speedIncrementPerLevel; }
    }

    public float MaximumSpeed
    {
        get { return _maximumSpeed; }
    }

    public int DifficultyLoopStart
    {
        get { return _difficultyLoopStart; }
    }
}
