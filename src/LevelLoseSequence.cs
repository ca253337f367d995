/*
 * Runs the lose flow after a bad hit with no lives left, and undoes it if the player continues.
 * Activate stores the hit section and the bullet count to restore, then stops input and spin and,
 * after a pause, shows the try-again popup. ContinueLevel uses those stored values to resume play.
 */
using System.Collections;
using UnityEngine;

public class LevelLoseSequence : MonoBehaviour
{
    [SerializeField] private GameObject loseScreenObject;
    [SerializeField] private float pauseBeforeContinueScreen;

    private CylinderSection badHitSection;
    /// <summary>
    /// Set in Activate to one more than the bullets left at the time of the hit. ContinueLevel
    /// restores the bullets to this value.
    /// </summary>
    private int bulletstoContinueWith;

    public void Activate(CylinderSection hitSection)
    {
        bulletstoContinueWith = Core.BulletManager.BulletsRemaining + 1;
        badHitSection = hitSection;
        Core.PlayerInput.StopFiring();
        StartCoroutine(EndGameRoutine());
    }

    private IEnumerator EndGameRoutine()
    {
        Core.SpinManager.PauseSpin(true);

        yield return new WaitForSeconds(pauseBeforeContinueScreen);

        loseScreenObject.SetActive(true);
        // The popup is given the level counted from one, so a CurrentLevel of 0 shows as level 1.
        loseScreenObject.GetComponent<TryAgainPopup>().Setup(Levels.Manager.CurrentLevel + 1);
        Core.ScreenManager.HideGameUI(true);
    }

    /// <summary>
    /// ContinueLevel relies on Activate having stored badHitSection and the bullet count first.
    /// </summary>
    public void ContinueLevel()
    {
        badHitSection.Repaint();
        Core.BulletManager.RestoreBullets(bulletstoContinueWith);
        Core.Lives.AddLife();
        loseScreenObject.SetActive(false);
        Levels.Manager.ContinueUsed();
        Core.ScreenManager.HideGameUI(false);
        Core.CylinderManager.RootTransform.gameObject.SetActive(true);
        Core.SpinManager.PauseSpin(false);
        Core.PlayerInput.StartFiring();
    }
}
