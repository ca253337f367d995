/*
 * Failure popup offering restart, continue and back. Setup fills the level label and shows
 * continue only if the level still allows one: always on Android, and elsewhere only when a
 * continue video is loaded. Continue starts the video and ignores further clicks until
 * LoadingVideoIsDoneAndReenable; restart, back and Escape save first, then close and restart or
 * end the game.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TryAgainPopup : EventSystemDetector
{
    [SerializeField]
    private GameObject restartObj;

    [SerializeField]
    private GameObject continueObj;

    [SerializeField]
    private Text continueText;

    [SerializeField]
    private GameObject backObj;

    [SerializeField]
    private Text levelText;

    private bool ignoreClicks;

    #region AwakeAndStart
    private void Awake()
    {
        clickableObjects = new List<GameObject>();
        clickableObjects.Add(restartObj);
        clickableObjects.Add(continueObj);
        clickableObjects.Add(backObj);
    }

    private void OnEnable()
    {
        // Each opening accepts clicks again, even if an earlier video request left them blocked.
        ignoreClicks = false;
    }
    #endregion

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape works even while clicks are ignored, since Update does not check the flag.
            Core.SaveLoad.SaveGame();
            gameObject.SetActive(false);
            Core.GameFlow.EndGame(false);
        }
    }

    protected override void ObjectClicked()
    {
        // Blocks repeated continue presses, and every other button, while the video request is
        // pending.
        if (ignoreClicks) return;

        if (lastClickedObject == restartObj)
        {
            Core.SaveLoad.SaveGame();
            gameObject.SetActive(false);
            Core.GameFlow.RestartGame();
        }
        else if (lastClickedObject == continueObj)
        {
            continueText.text = "LOADING";
            ignoreClicks = true;
            WatchVideo();
        }
        else if (lastClickedObject == backObj)
        {
            Core.SaveLoad.SaveGame();
            gameObject.SetActive(false);
            Core.GameFlow.EndGame(false);
        }
    }

    public void Setup(int levelNumber)
    {
        continueText.text = "PLAY ON";
        levelText.text = "LEVEL " + levelNumber;
        if (Levels.Manager.ContinueAvailable)
        {
            if(Core.AdManager.Platform == Platform.Android)
            {
                continueObj.SetActive(true);
            }
            else
            {
                continueObj.SetActive(Core.AdManager.IsContinueVideoLoaded());
            }
        }
        else
        {
            continueObj.SetActive(false);
        }
    }

    private void WatchVideo()
    {
        Core.AdManager.ShowContinueVideo();
    }

    public void LoadingVideoIsDoneAndReenable()
    {
        continueText.text = "CONTINUE";
        ignoreClicks = false;
    }
}
