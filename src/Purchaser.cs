/*
 * Unity IAP store listener for three consumable gem packs and one non-consumable no-ads product.
 * Start initialises purchasing, and because the controller and extensions are static, later
 * instances reuse a store that is already initialised. The buy methods start a purchase only when
 * the store is ready and the product is available, and ProcessPurchase grants the reward, saves
 * and reports analytics when the store confirms it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so they outlive this component; OnInitialized sets both together, and IsInitialized
    /// requires both.
    /// </summary>
    private static IStoreController _storeController;
    private static IExtensionProvider _storeExtensionProvider;

    #region AwakeStart
    private void Start()
    {
        // Only the controller is checked here, and InitializePurchasing repeats the full check.
        if (_storeController == null)
        {
            InitializePurchasing();
        }
    }
    #endregion

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Each product ID comes from Core.IAPProducts, and the type given here decides whether the
        // store allows repeated purchases (consumable) or a single one.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Core.IAPProducts.IdGemsSmall, ProductType.Consumable);
        builder.AddProduct(Core.IAPProducts.IdGemsMedium, ProductType.Consumable);
        builder.AddProduct(Core.IAPProducts.IdGemsLarge, ProductType.Consumable);
        builder.AddProduct(Core.IAPProducts.IdNoAds, ProductType.NonConsumable);

        // Asynchronous: the result arrives later in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return _storeController != null && _storeExtensionProvider != null;
    }

    #region PublicBuyingMethods
    public void BuyGemsSmall() { BuyProductID(Core.IAPProducts.IdGemsSmall); }
    public void BuyGemsMed() { BuyProductID(Core.IAPProducts.IdGemsMedium); }
    public void BuyGemsLarge() { BuyProductID(Core.IAPProducts.IdGemsLarge); }
    public void BuyNoAds() { BuyProductID(Core.IAPProducts.IdNoAds); }
    private void BuyProductID(string productID)
    {
        if (IsInitialized())
        {
            // WithID gives null for an ID the store does not know, which leads to the failure log
            // below.
            Product product = _storeController.products.WithID(productID);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Returns immediately; the outcome comes back through ProcessPurchase or
                // OnPurchaseFailed.
                _storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    #endregion


    #region RestoreButton
    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only logs; nothing is requested from the store here.
        Debug.Log("No work is necessary to restore purchases on Google Play");
    }
    #endregion

    #region Callbacks

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // IDs are compared ordinally, so case and culture must match the configured products
        // exactly.
        if (String.Equals(args.purchasedProduct.definition.id, Core.IAPProducts.IdGemsSmall, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The gems are awarded and then saved, so they persist before the purchase is reported
            // complete at the end of the method.
            Core.GemManager.AwardGems(Core.IAPProducts.SmallGemValue);
            Core.SaveLoad.SaveGame();
            Core.AnalyticsManager.PurchaseIAP(Core.IAPProducts.IdGemsSmall, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Core.IAPProducts.IdGemsMedium, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Core.GemManager.AwardGems(Core.IAPProducts.MediumGemValue);
            Core.SaveLoad.SaveGame();
            Core.AnalyticsManager.PurchaseIAP(Core.IAPProducts.IdGemsMedium, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Core.IAPProducts.IdGemsLarge, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Core.GemManager.AwardGems(Core.IAPProducts.LargeGemValue);
            Core.SaveLoad.SaveGame();
            Core.AnalyticsManager.PurchaseIAP(Core.IAPProducts.IdGemsLarge, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Core.IAPProducts.IdNoAds, StringComparison.Ordinal))
        {
            // A no-ads purchase that arrives when no-ads is already set grants and logs nothing,
            // but it is still completed.
            if (Core.AdManager.IsNoAds() == false)
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                Core.AdManager.SetNoAds();
                Core.SaveLoad.SaveNoAds();
                Core.AnalyticsManager.PurchaseIAP(Core.IAPProducts.IdNoAds, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
            }
        }
        else
        {
            // Unknown products are only logged and are still marked Complete below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete tells Unity IAP the purchase has been handled; Pending would make it deliver
        // the purchase again later.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // On failure the button setup receives null in place of a controller.
        Core.IAPProducts.SetupButtons(null);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Storing both makes IsInitialized true, which enables buying and restoring.
        _storeController = controller;
        _storeExtensionProvider = extensions;
        Core.IAPProducts.SetupButtons(_storeController);
    }

    #endregion

}
