// Stands in for the app store behind Unity IAP. A plain store: it offers the products it was
// configured with, holds no purchases, and declines every payment unless a test sets
// UnityPurchasing.StorePays. Answers come at the next frame, as a store's do.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        private readonly IStoreListener _listener;

        public StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            _listener = listener;
            products = new ProductCollection(definitions.ConvertAll(d => new Product(d, true)).ToArray());
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            PluginUpdater.NextFrame(() =>
            {
                if (product == null)
                {
                    var unknown = new Product(new ProductDefinition(productId, productId, ProductType.Consumable), false);
                    _listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!UnityPurchasing.StorePays)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    product.transactionID = Guid.NewGuid().ToString();
                    product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(IStoreExtension)this;
        }

        /// <summary>
        /// No product has an introductory price.
        /// </summary>
        public Dictionary<string, string> GetIntroductoryPriceDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
