/*
 * Each frame, shows the extra-life button once the extra-life end time has passed, and otherwise
 * hides it and shows a countdown to that time.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    [SerializeField] private GameObject extraLifeButton;
    [SerializeField] private GameObject lifeTimerGroup;
    [SerializeField] private Text timerText;

    private void Update()
    {
        if(System.DateTime.Now > Core.Lives.ExtraLifeEndTime)
        {
            extraLifeButton.SetActive(true);
            lifeTimerGroup.SetActive(false);
        }
        else
        {
            extraLifeButton.SetActive(false);
            lifeTimerGroup.SetActive(true);
            DisplayTimeLeft();
        }
    }

    private void DisplayTimeLeft()
    {
        System.TimeSpan timeSpan = Core.Lives.ExtraLifeEndTime.Subtract(System.DateTime.Now);
        // Only the minutes and seconds components are shown, so a remaining 1 h 5 min 9 s displays
        // as 05:09.
        timerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }
}
