using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Core;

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
        ignoreClicks = false;
    }
    #endregion

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SaveLoad.SaveGame();
            gameObject.SetActive(false);
            GameFlow.EndGame(false);
        }
    }

    protected override void ObjectClicked()
    {
        if (ignoreClicks) return;

        if (lastClickedObject == restartObj)
        {
            SaveLoad.SaveGame();
            gameObject.SetActive(false);
            GameFlow.RestartGame();
        }
        else if (lastClickedObject == continueObj)
        {
            continueText.text = "LOADING";
            ignoreClicks = true;
            WatchVideo();
        }
        else if (lastClickedObject == backObj)
        {
            SaveLoad.SaveGame();
            gameObject.SetActive(false);
            GameFlow.EndGame(false);
        }
    }

    public void Setup(int levelNumber)
    {
        continueText.text = "PLAY ON";
        levelText.text = "LEVEL " + levelNumber;
        if (Levels.Manager.ContinueAvailable)
        {
            if(AdManager.Platform == Platform.Android)
            {
                continueObj.SetActive(true);
            }
            else
            {
                continueObj.SetActive(AdManager.IsContinueVideoLoaded());
            }
        }
        else
        {
            continueObj.SetActive(false);
        }
    }

    private void WatchVideo()
    {
        AdManager.ShowContinueVideo();
    }

    public void LoadingVideoIsDoneAndReenable()
    {
        continueText.text = "CONTINUE";
        ignoreClicks = false;
    }
}
