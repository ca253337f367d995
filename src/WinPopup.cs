/*
 * Win popup that only shows the level number; it registers no clickable objects, so no click
 * relays are attached and its click handler does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WinPopup : EventSystemDetector
{
    [SerializeField]
    private Text levelText;

    #region AwakeAndStart
    private void Awake()
    {
        clickableObjects = new List<GameObject>();
    }
    #endregion

    protected override void ObjectClicked()
    {
    }

    public void Setup(int levelNumber)
    {
        levelText.text = "LEVEL " + levelNumber;
    }
}
