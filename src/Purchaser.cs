using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Core;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController _storeController;
    private static IExtensionProvider _storeExtensionProvider;

    #region AwakeStart
    private void Start()
    {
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
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(IAPProducts.IdGemsSmall, ProductType.Consumable);
        builder.AddProduct(IAPProducts.IdGemsMedium, ProductType.Consumable);
        builder.AddProduct(IAPProducts.IdGemsLarge, ProductType.Consumable);
        builder.AddProduct(IAPProducts.IdNoAds, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return _storeController != null && _storeExtensionProvider != null;
    }

    #region PublicBuyingMethods
    public void BuyGemsSmall() { BuyProductID(IAPProducts.IdGemsSmall); }
    public void BuyGemsMed() { BuyProductID(IAPProducts.IdGemsMedium); }
    public void BuyGemsLarge() { BuyProductID(IAPProducts.IdGemsLarge); }
    public void BuyNoAds() { BuyProductID(IAPProducts.IdNoAds); }
    private void BuyProductID(string productID)
    {
        if (IsInitialized())
        {
            Product product = _storeController.products.WithID(productID);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

        Debug.Log("No work is necessary to restore purchases on Google Play");
    }
    #endregion

    #region Callbacks

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, IAPProducts.IdGemsSmall, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GemManager.AwardGems(IAPProducts.SmallGemValue);
            SaveLoad.SaveGame();
            AnalyticsManager.PurchaseIAP(IAPProducts.IdGemsSmall, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, IAPProducts.IdGemsMedium, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GemManager.AwardGems(IAPProducts.MediumGemValue);
            SaveLoad.SaveGame();
            AnalyticsManager.PurchaseIAP(IAPProducts.IdGemsMedium, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, IAPProducts.IdGemsLarge, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GemManager.AwardGems(IAPProducts.LargeGemValue);
            SaveLoad.SaveGame();
            AnalyticsManager.PurchaseIAP(IAPProducts.IdGemsLarge, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, IAPProducts.IdNoAds, StringComparison.Ordinal))
        {
            if (AdManager.IsNoAds() == false)
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                AdManager.SetNoAds();
                SaveLoad.SaveNoAds();
                AnalyticsManager.PurchaseIAP(IAPProducts.IdNoAds, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode);
            }
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        IAPProducts.SetupButtons(null);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        _storeController = controller;
        _storeExtensionProvider = extensions;
        IAPProducts.SetupButtons(_storeController);
    }

    #endregion

}
