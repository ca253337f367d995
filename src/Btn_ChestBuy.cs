/*
 * Shows the chest price. When tapped with enough gems, it records the purchase, spends the gems
 * and opens a chest; with too few gems the tap does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Btn_ChestBuy : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    Text priceText;

    void Start() {
        priceText.text = Chests.Manager.ChestPrice.ToString();
    }

    public void OnPointerClick( PointerEventData eventData ) {
        int cost = Chests.Manager.ChestPrice;
        // The debug override changes only the cost that is charged, not the price text set in
        // Start.
        if( Core.DebugSettings.ChestCostIs1Gem )
            cost = 1;

        if( Core.GemManager.Gems >= cost ) {
            Core.AnalyticsManager.PurchaseChest( Core.GemManager.Gems );
            Core.GemManager.SpendGems( cost );
            Chests.Opening.OpenChest();
        }
    }
}
