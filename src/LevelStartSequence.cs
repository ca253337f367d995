/*
 * Plays the intro for a level. It fills in the level number and floor goal, hides the game UI, and
 * shows either the boss screen or the normal start screen. It then builds the first cylinder,
 * plays the tower animation and finally allows firing. Each stage is separated by an inspector-set
 * pause, and a release of mouse button 0 ends the start screen early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelStartSequence : MonoBehaviour
{
    [SerializeField] private GameObject levelStartScreen;
    [SerializeField] private GameObject levelStartBoss;
    [SerializeField] private Text bossNameText;
    [SerializeField] private Animation towerStartAnim;
    [SerializeField] private Text levelText;
    [SerializeField] private Text goalText;
    [SerializeField] private Text bossGoalText;
    [SerializeField] private float pauseBeforeScreenAppears;
    [SerializeField] private float pauseAfterScreenAppears;
    [SerializeField] private float pauseAfterBossScreenAppears;
    [SerializeField] private float pauseBeforeTowerAnim;
    [SerializeField] private float pauseBeforeInputAllowed;

    public void Run()
    {        
        // A CurrentLevel of 0 displays as LEVEL 1.
        levelText.text = "LEVEL " + (Levels.Manager.CurrentLevel + 1);
        goalText.text = Levels.Manager.TotalFloors.ToString();
        // Both goal texts are filled whether or not this is a boss level, because the choice of
        // screen is made later in the routine.
        bossGoalText.text = Levels.Manager.TotalFloors.ToString();
        StartCoroutine(RunRoutine());
    }

    private IEnumerator RunRoutine()
    {
        Core.ScreenManager.HideGameUI(true);
        yield return null; // allow other scripts to set up before first frame

        yield return new WaitForSeconds(pauseBeforeScreenAppears);
         
        // Boss levels swap in their own display time, pauseAfterBossScreenAppears.
        float timeOnScreen = pauseAfterScreenAppears;

        if (Levels.BossLevels.IsBossLevel())
        {
            timeOnScreen = pauseAfterBossScreenAppears;
            bossNameText.text = Levels.BossLevels.BossName();
            levelStartBoss.SetActive(true);
        }
        else
        {
            levelStartScreen.SetActive(true);
        }

        float time = 0f;
        // The screen stays up for timeOnScreen seconds of scaled time, or until mouse button 0 is
        // released, whichever comes first.
        while (time < timeOnScreen)
        {
            // The timer advances before the release check, so a release on the first frame still
            // breaks out at once.
            time += Time.deltaTime;
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }

            yield return null;
        }

        if (Levels.BossLevels.IsBossLevel())
        {
            levelStartBoss.SetActive(false);
        }
        else
        {
            levelStartScreen.SetActive(false);
        }

        yield return new WaitForSeconds(pauseBeforeTowerAnim);

        // The cylinder is created only after the start screen is hidden. This call passes true,
        // while NextCylinderSequence passes false.
        Core.CylinderManager.NewCylinder(true);
        towerStartAnim.Play();

        Core.ScreenManager.HideGameUI(false);

        // Firing and the tutorial stay blocked for pauseBeforeInputAllowed seconds after the game
        // UI returns.
        yield return new WaitForSeconds(pauseBeforeInputAllowed);

        Core.PaintGun.ShowLoadObject(true);
        Core.PlayerInput.StartFiring();
        Core.TutorialManager.AbleToShowTutorial();
    }
}
