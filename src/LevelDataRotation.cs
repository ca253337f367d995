/*
 * Data asset describing one rotation pattern as an animation curve, a sequence duration, a list of
 * time points and a direction-change flag, all exposed through getters. Level data returns one of
 * these per floor.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "LevelData/Rotation")]
public class LevelDataRotation : ScriptableObject
{
    [SerializeField]
    private AnimationCurve _rotation;

    [SerializeField]
    private float _sequenceTime;

    [SerializeField]
    private List<float> _timesToCheckRotationChange;

    [SerializeField]
    private bool _forceDirectionChanges;


    public AnimationCurve Rotation { get { return _rotation; } }
    public List<float> CheckRotationTimes { get { return _timesToCheckRotationChange; } }
    public float SequenceTime { get { return _sequenceTime; } }
    public bool ForceDirectionChanges { get { return _forceDirectionChanges; } }
}
