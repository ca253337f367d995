/*
 * Tracks how many slow-mo and rapid-fire uses the player owns, sets them from defaults or a save,
 * and keeps the two buttons' counts in step. Using a power-up spends one if any remain. Buying
 * adds three slow-mos for 150 gems and saves the game, and awards add slow-mos directly.
 */
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
    public int SlowMoCount { get; private set; }
    public int RapidFireCount { get; private set; }
    /// <summary>
    /// True while either power-up reports itself active.
    /// </summary>
    public bool IsAnyActive => (PowerUps.SlowMo.Active || PowerUps.RapidFire.Active);

    [SerializeField] private int startingNumberOfSlowMos;
    [SerializeField] private int startingNumberOfRapidFires;

    // UI references
    [SerializeField] private Btn_SlowMo btnSlowMo;
    [SerializeField] private Btn_RapidFire btnRapidFire;

    /// <summary>
    /// Starts a fresh save from the inspector defaults, then pushes both counts to the buttons.
    /// </summary>
    public void NewSave()
    {
        SlowMoCount = startingNumberOfSlowMos;
        RapidFireCount = startingNumberOfRapidFires;
        Setup();
    }

    public void LoadSave(int slowMos, int rapidFires)
    {
        SlowMoCount = slowMos;
        RapidFireCount = rapidFires;
        Setup();
    }

    public void Setup()
    {
        btnSlowMo.Setup(SlowMoCount);
        btnRapidFire.Setup(RapidFireCount);
    }

    /// <summary>
    /// Matches the given power against the two button references and returns the count left after
    /// spending one, so a count of 2 returns 1. If that power is neither button, the result is -1.
    /// </summary>
    public int TryToUsePowerUp(PowerUpBase power)
    {
        if (power == btnSlowMo)
        {
            if (SlowMoCount > 0)
            {                
                SlowMoCount -= 1;
                return SlowMoCount;
            }
        }
        else if (power == btnRapidFire)
        {
            if (RapidFireCount > 0)
            {                
                RapidFireCount -= 1;
                return RapidFireCount;
            }
        }

        // return -1 if none left
        return -1;
    }

    public bool TryToBuyPowerUp()
    {
        // With exactly 150 gems the purchase goes through and leaves 0.
        if (Core.GemManager.Gems >= 150)
        {
            Core.GemManager.SpendGems(150);
            SlowMoCount += 3;
            // AddToCount is passed the new total, not the 3 just added.
            btnSlowMo.AddToCount(SlowMoCount);
            // Analytics receives the gem total from before the purchase, rebuilt by adding the 150
            // back.
            Core.AnalyticsManager.SlowMosBought(Core.GemManager.Gems + 150);
            Core.SaveLoad.SaveGame();
            return true;
        }

        return false;
        
    }

    /// <summary>
    /// Unlike a purchase, awarded slow-mos are not saved here.
    /// </summary>
    public void AwardSlowMos(int value)
    {
        SlowMoCount += value;
        btnSlowMo.AddToCount(SlowMoCount);
    }
}
