/*
 * Shows the tutorial object once AbleToShowTutorial is called: at once on a new game, otherwise
 * after timeBeforeDisplay seconds. StopShowingTutorial hides it and cancels a pending display,
 * because the wait loop checks the flag every frame.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour {
    [SerializeField] private GameObject tutorialObject;
    [SerializeField] private float timeBeforeDisplay;

    private bool isAllowedToShow;

    public void AbleToShowTutorial() {
        isAllowedToShow = true;
        StartCoroutine(ShowTutorialRoutine());
    }

    private IEnumerator ShowTutorialRoutine() {
        float timer = 0;
        
        float waitTime = Core.SaveLoad.IsANewGame ? 0 : timeBeforeDisplay;

        while(isAllowedToShow && timer < waitTime) {
            timer += Time.deltaTime;
            yield return null;
        }

        if (isAllowedToShow) {
            tutorialObject.SetActive(true);
        }
    }

    public void StopShowingTutorial() {
        isAllowedToShow = false;
        tutorialObject.SetActive(false);
    }
}
