/*
 * Holds tuning values for moving from one floor to the next: pause lengths, the height of one
 * cylinder, how long the move down takes, and easing curves for the tower and the new cylinder.
 * GoodHitSequence and NextCylinderSequence read them through Variables.NextCylinder.
 */
using UnityEngine;

public class NextCylinder : MonoBehaviour
{
    [Tooltip("Tower move curve")]
    [SerializeField] private AnimationCurve _towerMoveCurve;

    [Tooltip("New cylinder move curve")]
    [SerializeField] private AnimationCurve _cylinderMoveCurve;
    
    /// <summary>
    /// Read by GoodHitSequence as the wait between the floor's last hit and painting the finished
    /// cylinder.
    /// </summary>
    [SerializeField] private float _pauseBetweenHitAndFillColor = 0.5f;
    [Tooltip("Pause between camera shake and tower move")]
    [SerializeField] private float _pauseBeforeCylinderDropIn = 0.3f;
    [Tooltip("Cylinder Y Scale")]
    [SerializeField] private float _cylinderYScale = 0.45f;
    [Tooltip("Time to move tower down")]
    [SerializeField] private float _timeToMoveDown = 1f;
    [Tooltip("Pause after bad hit and before end game screen")]
    [SerializeField] private float _endGamePause = 1f;

    public float PauseBetweenHitAndFillColor
    {
        get { return _pauseBetweenHitAndFillColor; }
    }

    public float PauseBeforeCylinderDropIn
    {
        get { return _pauseBeforeCylinderDropIn; }
    }

    public float CylinderYScale
    {
        get { return _cylinderYScale; }
    }

    public float TimeToMoveDown
    {
        get { return _timeToMoveDown; }
    }

    public AnimationCurve TowerMoveCurve
    {
        get { return _towerMoveCurve; }
    }

    public AnimationCurve CylinderMoveCurve
    {
        get { return _cylinderMoveCurve; }
    }

    public float EndGamePause
    {
        get { return _endGamePause; }
    }
}
