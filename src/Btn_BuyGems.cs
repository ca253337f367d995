/*
 * Forwards a pointer click on a UI element to the Core.Purchaser purchase call that matches the
 * serialized iapType. An iapType value the switch does not handle does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_BuyGems : MonoBehaviour, IPointerClickHandler {
    [SerializeField] private IAPType iapType;

    public void OnPointerClick(PointerEventData eventData) {
        switch (iapType) {
            case IAPType.SmallGems:
                Core.Purchaser.BuyGemsSmall();
                break;
            case IAPType.MediumGems:
                Core.Purchaser.BuyGemsMed();
                break;
            case IAPType.LargeGems:
                Core.Purchaser.BuyGemsLarge();
                break;
            case IAPType.NoAds:
                Core.Purchaser.BuyNoAds();
                break;
        }
    }
}
