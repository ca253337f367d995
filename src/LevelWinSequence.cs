/*
 * Runs the level-complete flow. It cancels slow-mo if running, advances and saves the level, then
 * stops the spin and fires fireworks over the top floors one by one. After that it shows the win
 * popup for a while and ends the game. IsInRoutine is true from Activate until the routine
 * finishes, so other code can tell the win flow is in progress.
 */
using System.Collections;
using UnityEngine;

public class LevelWinSequence : MonoBehaviour
{
    [SerializeField] private Transform canvas;
    [SerializeField] private GameObject winScreenObj;
    [SerializeField] private float pauseBeforeFirstFireworks;
    [SerializeField] private float pauseBetweenFireworks;
    [SerializeField] private float pauseBeforeWinScreen;
    [SerializeField] private GameObject screenFlash;
    [SerializeField] private float pauseOnWinScreen = 2f;
    [SerializeField] private int floorsToFirework = 5;
    [SerializeField] private bool goBottomToTop = true;
    /// <summary>
    /// Set true in Activate and cleared just before EndGame; Start initializes it to false.
    /// </summary>
    public bool IsInRoutine { get; private set; }

    void Start()
    {
        IsInRoutine = false;
    }
    public void Activate()
    {
        IsInRoutine = true;
        // Cancel adds one slow-mo back to the count and starts easing the time scale back to 1.
        if (PowerUps.SlowMo.Active)
        {
            PowerUps.SlowMo.Cancel();
        }

        // The level is advanced and saved before any animation begins.
        Levels.Manager.NextLevel();
        Core.SaveLoad.SaveGame();

        StartCoroutine(WinRoutine());
    }

    private IEnumerator WinRoutine()
    {
        Core.SpinManager.StopSpinning();
        yield return new WaitForSeconds(pauseBeforeFirstFireworks);

        screenFlash.SetActive(true);
        AudioManager.LevelWin.PlayLevelComplete();

        if (goBottomToTop)
        {
            // Fires the last floorsToFirework cylinders from lowest index to highest. With 8
            // cylinders and 5 floors it fires indices 3 to 7; with 3 cylinders, Max clamps the
            // start to 0, so it fires 0 to 2.
            int cylinderToFireNext = Mathf.Max(0, Core.CylinderManager.CylinderCount - floorsToFirework);
            while (cylinderToFireNext < Core.CylinderManager.CylinderCount)
            {
                Core.CylinderManager.CylinderAtIndex(cylinderToFireNext).Fireworks();
                yield return new WaitForSeconds(pauseBetweenFireworks);
                cylinderToFireNext++;
            }
        }
        else
        {
            // The top-down variant starts at the last index and stops at index 0 or after
            // floorsToFirework cylinders. With 8 cylinders and 5 floors it fires 7 down to 3.
            int cylinderToFireNext = Core.CylinderManager.CylinderCount - 1;
            while (cylinderToFireNext >= 0 && cylinderToFireNext >= Core.CylinderManager.CylinderCount - floorsToFirework)
            {
                Core.CylinderManager.CylinderAtIndex(cylinderToFireNext).Fireworks();
                yield return new WaitForSeconds(pauseBetweenFireworks);
                cylinderToFireNext--;
            }
        }

        yield return new WaitForSeconds(pauseBeforeWinScreen);

        Core.CylinderManager.RootTransform.gameObject.SetActive(false);
        Core.ScreenManager.HideGameUI(true);
        screenFlash.SetActive(false);
        winScreenObj.SetActive(true);
        // CurrentLevel is read here after NextLevel was called in Activate.
        winScreenObj.GetComponent<WinPopup>().Setup(Levels.Manager.CurrentLevel);

        yield return new WaitForSeconds(pauseOnWinScreen);

        winScreenObj.SetActive(false);

        // Cleared before EndGame is called.
        IsInRoutine = false;

        Core.GameFlow.EndGame(true);
    }
}
