/*
 * A rating star that, when triggered, fills one inspector-set group of stars and empties another,
 * then reports how many it filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class RatingStar : MonoBehaviour
{
    [SerializeField] private GameObject filledObj;
    [SerializeField] private List<RatingStar> starsToTurnOn;
    [SerializeField] private List<RatingStar> starsToTurnOff;

    public int TriggerStars()
    {
        foreach(RatingStar star in starsToTurnOn)
        {
            star.ShowFilled(true);
        }

        foreach(RatingStar star in starsToTurnOff)
        {
            star.ShowFilled(false);
        }

        // Returns the size of starsToTurnOn, so a list of three stars returns 3 regardless of
        // their previous state.
        return starsToTurnOn.Count;
    }

    public void ShowFilled(bool isOn)
    {
        filledObj.SetActive(isOn);
    }
}
