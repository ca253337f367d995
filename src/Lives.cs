/*
 * Tracks a timed extra life and the life icons for a level. The extra life lasts while the local
 * time is before ExtraLifeEndTime, which is either loaded from a save or set by
 * AwardTenMinuteLife. SetLivesForLevel turns this into LivesRemaining, 0 or 1, and shows the
 * matching icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lives : MonoBehaviour
{
    [SerializeField]
    private int minutesForExtraLife;
    [SerializeField]
    private List<LifeObject> lifeObjects;

    public System.DateTime ExtraLifeEndTime { get; private set; }
    public int LivesRemaining { get; private set; }

    public void LoadData(System.DateTime extraLifeTime)
    {
        Debug.Log("Extra Life end= " + extraLifeTime);
        ExtraLifeEndTime = extraLifeTime;
    }
   
    public void SetLivesForLevel()
    {
        LivesRemaining = 0;

        // ExtraLifeEndTime has to be in local time, as DateTime.Now is.
        if (System.DateTime.Now < ExtraLifeEndTime)
        {
            LivesRemaining++;
        }

        for (int i = 0; i < lifeObjects.Count; i++)
        {
            // Uses <= so one more icon shows than LivesRemaining: with 0 lives icon 0 is active,
            // and with 1 life icons 0 and 1 are.
            if (i <= LivesRemaining)
            {
                lifeObjects[i].ActivateLife();
            }
            else
            {
                lifeObjects[i].DeactivateLife();
            }
        }
    }

    public void LoseLife()
    {
        // Indexes before decrementing, so with 1 life icon 1 is the one lost and 0 lives remain.
        lifeObjects[LivesRemaining].LoseLife();
        LivesRemaining--;
    }

    public void AddLife()
    {
        LivesRemaining++;
        // Increments first, so the icon activated is the one just above the previous count.
        lifeObjects[LivesRemaining].ActivateLife();
    }

    public void AwardTenMinuteLife()
    {
        // Sets the end time minutesForExtraLife from now and saves it straight away;
        // LivesRemaining changes only at the next SetLivesForLevel.
        ExtraLifeEndTime = System.DateTime.Now.AddMinutes(minutesForExtraLife);
        Core.SaveLoad.SaveLives();
    }

}
