/*
 * Pause screen that freezes time while enabled. OnEnable saves the time scale, sets it to 0 and
 * hides the game screen, and OnDisable restores the saved scale. Continue, the background and
 * Escape close it and show the game screen again; restart does the same and then ends the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenu : EventSystemDetector
{
    [SerializeField]
    private GameObject gameScreen;

    [SerializeField]
    private GameObject continueObj;

    [SerializeField]
    private GameObject restartObj;

    [SerializeField]
    private GameObject backgroundObj;

    private float timescaleBeforePause;

    #region AwakeAndStart
    private void Awake()
    {
        clickableObjects = new List<GameObject>();
        clickableObjects.Add(continueObj);
        clickableObjects.Add(restartObj);
        clickableObjects.Add(backgroundObj);
    }

    private void OnEnable()
    {
        timescaleBeforePause = Time.timeScale;
        Time.timeScale = 0.0f;
        gameScreen.SetActive(false);
    }

    private void OnDisable()
    {
        // Restores whatever scale was saved on enable, so a pause entered during slowed time
        // returns to that scale.
        Time.timeScale = timescaleBeforePause;
    }
    #endregion

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
            gameScreen.SetActive(true);
        }
    }

    protected override void ObjectClicked()
    {
        if (lastClickedObject == continueObj)
        {
            gameObject.SetActive(false);
            gameScreen.SetActive(true);
        }
        else if (lastClickedObject == backgroundObj)
        {
            gameObject.SetActive(false);
            gameScreen.SetActive(true);
        }
        else if (lastClickedObject == restartObj)
        {
            gameObject.SetActive(false);
            gameScreen.SetActive(true);
            // EndGame runs after the menu is disabled, so the time scale has already been restored
            // by then.
            Core.GameFlow.EndGame(false); // same as giving up for restart
        }
    }
}
