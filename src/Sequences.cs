/*
 * Gives static access to each game-flow sequence, looked up once in Awake with FindObjectOfType.
 * Other scripts call through these fields, as BadHitSequence does with Sequences.LevelLose. A call
 * made before this Awake, or with a sequence absent from the scene, finds null.
 */
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public static LevelLoseSequence LevelLose;
    public static LevelStartSequence LevelStart;
    public static LevelWinSequence LevelWin;
    public static BadHitSequence BadHit;
    public static GoodHitSequence GoodHit;
    public static NextCylinderSequence NextCylinder;

    private void Awake()
    {
        LevelLose = (LevelLoseSequence)FindObjectOfType(typeof(LevelLoseSequence));
        LevelStart = (LevelStartSequence)FindObjectOfType(typeof(LevelStartSequence));
        LevelWin = (LevelWinSequence)FindObjectOfType(typeof(LevelWinSequence));
        BadHit = (BadHitSequence)FindObjectOfType(typeof(BadHitSequence));
        GoodHit = (GoodHitSequence)FindObjectOfType(typeof(GoodHitSequence));
        NextCylinder = (NextCylinderSequence)FindObjectOfType(typeof(NextCylinderSequence));
    }
}
