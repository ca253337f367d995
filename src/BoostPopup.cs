/*
 * Popup offering a paid boost. Awake lists the tint and the button so the base class can attach
 * click relays to them in Start. Clicking the tint or pressing Escape hides the popup, while the
 * button attempts a power-up purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BoostPopup : EventSystemDetector
{
    [SerializeField]
    private Text priceText;

    [SerializeField]
    private GameObject fullScreenTintObj;

    [SerializeField]
    private GameObject buttonObj;

    #region AwakeAndStart
    private void Awake()
    {
        clickableObjects = new List<GameObject>();
        clickableObjects.Add(fullScreenTintObj);
        clickableObjects.Add(buttonObj);
    }
    #endregion

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }


    protected override void ObjectClicked()
    {
        if (lastClickedObject == fullScreenTintObj)
        {
            gameObject.SetActive(false);
        }
        else if (lastClickedObject == buttonObj)
        {
            TryToBuy();
        }
    }

    /// <summary>
    /// The popup closes only when the power-up manager reports a successful purchase; on failure it
    /// stays open.
    /// </summary>
    private void TryToBuy()
    {
        if (PowerUps.PowerUpsManager.TryToBuyPowerUp())
        {
            gameObject.SetActive(false);
        }
    }
}
