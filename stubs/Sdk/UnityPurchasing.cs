// Stand-in for Unity IAP (UnityEngine.Purchasing): the in-app purchase calls that Purchaser and
// IAPProducts make, backed by a billing service that answers unpaid. With no test call, the store
// is unavailable (initialisation fails with PurchasingUnavailable) and every purchase is declined.
// Only tests can price products and approve purchases, through StoreStandIn at the end of this
// file; neither the game nor the start calls it. Every store call prints one line.
// Written from how the game's scripts call it; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public class StandardPurchasingModule
    {
        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(decimal price, string currencyCode)
        {
            localizedPrice = price;
            isoCurrencyCode = currencyCode;
            localizedPriceString = PriceString(price, currencyCode);
        }

        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        private static string PriceString(decimal price, string currencyCode)
        {
            string amount = price.ToString("0.00", CultureInfo.InvariantCulture);
            switch (currencyCode)
            {
                case "USD": return "$" + amount;
                case "EUR": return "\u20ac" + amount;
                case "GBP": return "\u00a3" + amount;
                case "JPY": return "\u00a5" + amount;
                default: return currencyCode + " " + amount;
            }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        /// <summary>Always true: the store only offers products it has a price for.</summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>The product with this id, or null when the store does not offer it.</summary>
        public Product WithID(string id)
        {
            foreach (Product product in products)
                if (product.definition.id == id)
                    return product;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers listener.OnInitializeFailed(PurchasingUnavailable) unless a test priced products
        /// through StoreStandIn.SetPrice; then OnInitialized with a controller holding those of the
        /// builder's products that have a price (OnInitializeFailed(NoProductsAvailable) when none has).
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var offered = new List<Product>();
            var line = new StringBuilder("[Unity IAP] Initialize");
            foreach (ProductDefinition definition in builder.products)
            {
                line.Append(' ').Append(definition.id).Append('(').Append(definition.type).Append(')');
                ProductMetadata metadata = StoreStandIn.Metadata(definition.id);
                if (metadata != null)
                    offered.Add(new Product(definition, metadata));
            }

            if (!StoreStandIn.HasPrices())
            {
                Console.WriteLine(line.Append(" -> OnInitializeFailed PurchasingUnavailable").ToString());
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            }
            else if (offered.Count == 0)
            {
                Console.WriteLine(line.Append(" -> OnInitializeFailed NoProductsAvailable").ToString());
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            }
            else
            {
                line.Append(" -> OnInitialized with");
                foreach (Product product in offered)
                    line.Append(' ').Append(product.definition.id).Append('=').Append(product.metadata.localizedPriceString);
                Console.WriteLine(line.ToString());
                listener.OnInitialized(new StoreController(listener, new ProductCollection(offered)), new ExtensionProvider());
            }
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        /// <summary>
        /// Answers listener.OnPurchaseFailed(product, PaymentDeclined) unless a test set
        /// StoreStandIn.ApprovePurchases; then listener.ProcessPurchase.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product)
            {
                Console.WriteLine("[Unity IAP] InitiatePurchase " + (product == null ? "(null)" : product.definition.id)
                    + " -> OnPurchaseFailed ProductUnavailable");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
            }
            else if (!StoreStandIn.ApprovePurchases)
            {
                Console.WriteLine("[Unity IAP] InitiatePurchase " + product.definition.id + " -> OnPurchaseFailed PaymentDeclined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            else
            {
                Console.WriteLine("[Unity IAP] InitiatePurchase " + product.definition.id + " "
                    + product.metadata.localizedPriceString + " -> ProcessPurchase");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }

    internal class ExtensionProvider : IExtensionProvider { }

    /// <summary>
    /// Test hooks of this stand-in, not part of Unity IAP. Only tests call them; the game and the
    /// start never do, so without a test the store is unavailable and purchases are declined.
    /// </summary>
    public static class StoreStandIn
    {
        private static Dictionary<string, ProductMetadata> prices;

        /// <summary>When true, InitiatePurchase completes (ProcessPurchase); when false (the default), it is declined.</summary>
        public static bool ApprovePurchases { get; set; }

        /// <summary>
        /// The store offers this product at this price from the next UnityPurchasing.Initialize on;
        /// localizedPriceString is made from the two, e.g. 0.99 and "USD" give "$0.99".
        /// </summary>
        public static void SetPrice(string productId, decimal price, string currencyCode)
        {
            Prices[productId] = new ProductMetadata(price, currencyCode);
        }

        internal static bool HasPrices()
        {
            return prices != null && prices.Count > 0;
        }

        internal static ProductMetadata Metadata(string productId)
        {
            ProductMetadata metadata;
            return productId != null && prices != null && prices.TryGetValue(productId, out metadata) ? metadata : null;
        }

        private static Dictionary<string, ProductMetadata> Prices
        {
            get { return prices ?? (prices = new Dictionary<string, ProductMetadata>()); }
        }
    }
}
