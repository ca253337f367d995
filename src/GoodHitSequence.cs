/*
 * Reacts to a correct hit. Once the floor's bullets are used up, it marks the floor done, stops
 * input and waits, then paints the cylinder's end and starts either the level win or the next
 * cylinder.
 */
using System.Collections;
using UnityEngine;

public class GoodHitSequence : MonoBehaviour
{
    public void Activate()
    {
        // A hit that leaves bullets in reserve does nothing here, so only the last bullet
        // completes the floor.
        if (!Core.BulletManager.IsBulletsLeft)
        {
            StartCoroutine(SharedFloorCompleteRoutine());
        }
    }

    private IEnumerator SharedFloorCompleteRoutine()
    {
        Levels.Manager.FloorDone();

        Core.PlayerInput.StopFiring();
        Core.PaintGun.ShowLoadObject(false);

        yield return new WaitForSeconds(Variables.NextCylinder.PauseBetweenHitAndFillColor);

        Core.GemManager.Reset();
        Core.CylinderManager.CurrentCylinder.PaintAtEnd();
        AudioManager.CylinderEffects.PlayCylinderHighlight();
        Core.PlayerStats.AddFloorsFilled();

        // FloorDone was called at the start of this routine, so this check already counts the
        // floor just finished.
        if (Levels.Manager.IsAllFloorsDone())
        {
            Sequences.LevelWin.Activate();
        }
        else
        {
            Sequences.NextCylinder.Activate();
        }
    }
}
