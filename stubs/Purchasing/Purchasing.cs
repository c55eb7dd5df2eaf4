// Stands in for Unity IAP (UnityEngine.Purchasing): the types the game's store code uses. The store
// behind them is StandInStore.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        /// <summary>
        /// Introductory price JSON by store-specific product id.
        /// </summary>
        Dictionary<string, string> GetIntroductoryPriceDictionary();
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        /// <summary>
        /// Null until the product is bought.
        /// </summary>
        public string transactionID { get; internal set; }
        /// <summary>
        /// Null until the product is bought.
        /// </summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            // The lookup goes through the array in order, so the first product with a matching id
            // wins; the result is null when none matches.
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    /// <summary>
    /// A product's ids in the stores that name it differently: store name to id.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
            {
                _ids[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule _instance;

        /// <summary>
        /// The store an Android build talks to.
        /// </summary>
        internal const string StoreName = "GooglePlay";

        public static StandardPurchasingModule Instance()
        {
            return _instance ?? (_instance = new StandardPurchasingModule());
        }
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal string googlePublicKey;

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is not used in this stub.
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(IStoreConfiguration)this;
        }

        void IGooglePlayConfiguration.SetPublicKey(string key)
        {
            googlePublicKey = key;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        /// <summary>
        /// storeIDs names the product in stores where its id differs.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = id;
            if (storeIDs != null)
            {
                foreach (var pair in storeIDs)
                {
                    // Only the GooglePlay id becomes the store-specific id in this stub; Unity
                    // takes the id listed for the store of the platform the build runs on.
                    if (pair.Key == StandardPurchasingModule.StoreName)
                    {
                        storeId = pair.Value;
                    }
                }
            }
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Set only by a test: the store then takes payment for InitiatePurchase. Off, every purchase
        /// is declined.
        /// </summary>
        public static bool StorePays;

        /// <summary>
        /// Connects to the store; the listener hears the answer at the next frame.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            PluginUpdater.NextFrame(() =>
            {
                if (store.products.all.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(store, store);
                }
            });
        }
    }
}
