/*
 * Rating popup built from five stars, a tint, a rate button and a later button. The rate button
 * starts hidden and appears once a star is clicked, and each star click stores the rating that
 * star returns. Rate saves and marks that the player has rated, hands the rating to the platform's
 * rating routine and closes; the tint, later and Escape just close.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateGamePopup : EventSystemDetector
{
    [SerializeField]
    private GameObject star1Obj;

    [SerializeField]
    private GameObject star2Obj;

    [SerializeField]
    private GameObject star3Obj;

    [SerializeField]
    private GameObject star4Obj;

    [SerializeField]
    private GameObject star5Obj;

    [SerializeField]
    private GameObject fullScreenTintObj;

    [SerializeField]
    private GameObject rateButtonObj;

    [SerializeField]
    private GameObject laterButtonObj;

    private int currentRating;

    #region AwakeAndStart
    private void Awake()
    {
        clickableObjects = new List<GameObject>();
        clickableObjects.Add(star1Obj);
        clickableObjects.Add(star2Obj);
        clickableObjects.Add(star3Obj);
        clickableObjects.Add(star4Obj);
        clickableObjects.Add(star5Obj);
        clickableObjects.Add(fullScreenTintObj);
        clickableObjects.Add(rateButtonObj);
        clickableObjects.Add(laterButtonObj);

        // Kept hidden until a rating exists, so a rating cannot be sent before a star is chosen.
        rateButtonObj.SetActive(false);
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
        else if (lastClickedObject == laterButtonObj)
        {
            gameObject.SetActive(false);
        }
        else if(lastClickedObject == rateButtonObj)
        {
            Core.SaveLoad.SaveHasRated();
            Core.RatingManager.SetHasDoneRating();
            // Only Android and iOS get a rating call; on any other platform the popup still saves,
            // marks and closes.
            if (Core.AdManager.Platform == Platform.Android)
            {
                Core.RatingManager.DoRatingOnAndroid(currentRating);
            }
            else if (Core.AdManager.Platform == Platform.iOS)
            {
                Core.RatingManager.DoRatingOnIOS(currentRating);
            }
            gameObject.SetActive(false);
        }
        else if(lastClickedObject == star1Obj || lastClickedObject == star2Obj || lastClickedObject == star3Obj || lastClickedObject == star4Obj || lastClickedObject == star5Obj)
        {
            // The rating comes from the clicked star's RatingStar component, which must be present
            // or GetComponent yields null and this call throws.
            currentRating = lastClickedObject.GetComponent<RatingStar>().TriggerStars();
            rateButtonObj.SetActive(true);
        }
    }
}
