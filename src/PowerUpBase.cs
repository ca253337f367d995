/*
 * Base for a clickable power-up button that shows either its remaining count or a buy-more prompt.
 * Subclasses supply the effect through PowerUpClicked, while PowerUps.PowerUpsManager decides
 * whether a use is allowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class PowerUpBase : MonoBehaviour, IPointerClickHandler
{
    public void Setup(int count)
    {
        if (count > 0)
        {
            numRemainingText.text = count.ToString();
            numRemainingObj.SetActive(true);
            buyMoreObj.SetActive(false);
        }
        else
        {
            numRemainingObj.SetActive(false);
            buyMoreObj.SetActive(true);
        }
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while the level-win sequence runs.
        if (Sequences.LevelWin.IsInRoutine)
        {
            return;
        }

        if (PowerUps.PowerUpsManager.IsAnyActive == false)
        {
            // The returned number drives the display: 2 fires the power-up and shows 2, 0 fires it
            // and switches to buy-more, and a negative value does not fire it but shows buy-more
            // and the boost object.
            int num = PowerUps.PowerUpsManager.TryToUsePowerUp(this);
            if (num >= 0)
            {
                PowerUpClicked();
            }
            if(num > 0)
            {
                numRemainingText.text = num.ToString();
            }
            else if(num <= 0)
            {
                numRemainingObj.SetActive(false);
                buyMoreObj.SetActive(true);
                if (num < 0)
                {
                    boostObj.SetActive(true);
                }
            }
        }
        else if (PowerUps.SlowMo.Active == true)
        {
            // Reached when a power-up is already active: the click goes to PowerUpClicked only
            // while PowerUps.SlowMo is active, without TryToUsePowerUp and without changing the
            // count.
            PowerUpClicked();
        }
    }

    protected abstract void PowerUpClicked();

    public void AddToCount(int newValue)
    {
        numRemainingText.text = newValue.ToString();
        numRemainingObj.SetActive(true);
        buyMoreObj.SetActive(false);
    }

    [SerializeField]
    private Text numRemainingText;

    [SerializeField]
    private GameObject buyMoreObj;
    [SerializeField]
    private GameObject numRemainingObj;
    [SerializeField]
    private GameObject boostObj;
}
