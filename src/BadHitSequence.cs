/*
 * Handles a hit on the wrong section. The gun bounces and a life is lost, then play either pauses
 * briefly and repaints the section or hands off to the level-lose sequence when no lives were
 * left.
 */
using System.Collections;
using UnityEngine;

public class BadHitSequence : MonoBehaviour
{
    [SerializeField] private float timeBeforeRepaint = 0.2f;

    public void Activate(CylinderSection hitSection)
    {
        Core.PaintGun.DoBadHitBounce();

        // The count is checked before LoseLife, so a player with one life left still takes the
        // repaint path. Only a count already at zero leads to the lose sequence.
        if (Core.Lives.LivesRemaining > 0)
        {            
            Core.Lives.LoseLife();
            Core.BulletManager.RestoreBullets(Core.BulletManager.BulletsRemaining + 1);
            StartCoroutine(RepaintRoutine(hitSection));            
        }
        else
        {
            Core.Lives.LoseLife();
            Sequences.LevelLose.Activate(hitSection);
        }        
    }

    private IEnumerator RepaintRoutine(CylinderSection section)
    {
        Core.PlayerInput.StopFiring();
        Core.SpinManager.PauseSpin(true);
        // Firing and spin stay paused for timeBeforeRepaint seconds (0.2 by default), and the
        // section is repainted only after both resume.
        yield return new WaitForSeconds(timeBeforeRepaint);
        Core.PlayerInput.StartFiring();
        Core.SpinManager.PauseSpin(false);
        section.Repaint();
    }
}
