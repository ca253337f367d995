/*
 * Shows the rate-the-game popup and opens the store page for high ratings. The popup's active
 * state doubles as the "is showing" flag that GameFlow polls. HasRatedGame is set only in memory,
 * by SetHasDoneRating, which SaveLoad calls when its rated file exists.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour
{
    [SerializeField]
    private GameObject rateGamePopup;

    private bool _hasRatedGame = false;
    public bool HasRatedGame
    {
        get { return _hasRatedGame; }
    }

    public void SetHasDoneRating()
    {
        _hasRatedGame = true;
    }

    public void ShowPopup()
    {
        rateGamePopup.SetActive(true);
    }

    public void DoRatingOnAndroid(int number)
    {
        // Ratings of 4 and above go to the store; lower ones open nothing.
        if (number >= 4)
        {
            Application.OpenURL("market://details?id=com.example.painthit");
        }
    }

    public void DoRatingOnIOS(int number)
    {
        if (number >= 4)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_ID");
        }
    }

    public bool IsShowingRatingPopup()
    {
        // activeSelf is the popup's own flag, so this reads true even when a parent object is
        // hidden.
        return rateGamePopup.activeSelf;
    }

}
