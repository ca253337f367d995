/*
 * Holds the store product IDs and gem amounts for three gem packs and the no-ads purchase, and
 * fills the shop's price and amount labels. SetupButtons takes the Unity IAP store controller.
 * With no controller it shows Unavailable for every price; otherwise it reads each product's
 * localized price string by ID. The gem amount labels are written in both cases.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPProducts : MonoBehaviour {
    public int SmallGemValue { get { return _smallGemValue; } }
    public int MediumGemValue { get { return _mediumGemValue; } }
    public int LargeGemValue { get { return _largeGemValue; } }
    public string IdGemsSmall { get { return _idGemsSmall; } }
    public string IdGemsMedium { get { return _idGemsMed; } }
    public string IdGemsLarge { get { return _idGemsLarge; } }
    public string IdNoAds { get { return _idNoAds; } }

    [SerializeField] private int _smallGemValue;
    [SerializeField] private int _mediumGemValue;
    [SerializeField] private int _largeGemValue;

    [SerializeField] private Text smallGemsPriceText;
    [SerializeField] private Text mediumGemsPriceText;
    [SerializeField] private Text largeGemsPriceText;
    [SerializeField] private Text noAdsPriceText;

    [SerializeField] private Text smallGemsValueText;
    [SerializeField] private Text mediumGemsValueText;
    [SerializeField] private Text largeGemsValueText;
    [SerializeField] private Text noAdsValueText;

    /// <summary>
    /// These fields are serialized, so the value set in the inspector, not this initializer, is
    /// what reaches controller.products.WithID.
    /// </summary>
    [SerializeField] private string _idGemsSmall = "TODO";
    [SerializeField] private string _idGemsMed = "TODO";
    [SerializeField] private string _idGemsLarge = "TODO";
    [SerializeField] private string _idNoAds = "TODO";

    public void SetupButtons(IStoreController controller) {
        if (controller == null) {
            smallGemsPriceText.text = "Unavailable";
            mediumGemsPriceText.text = "Unavailable";
            largeGemsPriceText.text = "Unavailable";
            // The no-ads labels are optional and skipped when unassigned; the gem labels have no
            // such check.
            if (noAdsPriceText != null) {
                noAdsPriceText.text = "Unavailable";
            }
        } else {
            // WithID looks each product up in the controller's catalogue using the ID from the
            // matching property.
            smallGemsPriceText.text = controller.products.WithID(IdGemsSmall).metadata.localizedPriceString;
            mediumGemsPriceText.text = controller.products.WithID(IdGemsMedium).metadata.localizedPriceString;
            largeGemsPriceText.text = controller.products.WithID(IdGemsLarge).metadata.localizedPriceString;

            if (noAdsPriceText != null) {
                noAdsPriceText.text = controller.products.WithID(IdNoAds).metadata.localizedPriceString;
            }
        }

        smallGemsValueText.text = SmallGemValue.ToString();
        mediumGemsValueText.text = MediumGemValue.ToString();
        largeGemsValueText.text = LargeGemValue.ToString();
    }
}
