// Stands in for Unity IAP's product catalog (UnityEngine.Purchasing.ProductCatalog): the products
// shipped with the game in Resources/IAPProductCatalog.json, as
// {"products":[{"id":"1","type":0,"storeIDs":[{"store":"GooglePlay","id":"..."}]}]} (type: 0
// consumable, 1 non-consumable, 2 subscription).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Purchasing
{
    public class StoreID
    {
        public string store;
        public string id;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        private readonly List<StoreID> _storeIDs = new List<StoreID>();

        public ICollection<StoreID> allStoreIDs { get { return _storeIDs; } }
    }

    public class ProductCatalog
    {
        private readonly List<ProductCatalogItem> _products = new List<ProductCatalogItem>();

        /// <summary>
        /// The products that have an id.
        /// </summary>
        public ICollection<ProductCatalogItem> allValidProducts
        {
            get { return _products.FindAll(p => !string.IsNullOrEmpty(p.id)); }
        }

        /// <summary>
        /// An empty catalog when the game ships none.
        /// </summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            var catalog = new ProductCatalog();
            // This stub reads a file under Resources.Root; Unity loads the catalog as a TextAsset
            // through Resources.Load.
            string path = Path.Combine(Resources.Root, "IAPProductCatalog.json");
            if (!File.Exists(path))
            {
                return catalog;
            }
            var root = MiniJson.JsonDecode(File.ReadAllText(path)) as Dictionary<string, object>;
            if (root == null || !(root.ContainsKey("products")))
            {
                return catalog;
            }
            foreach (Dictionary<string, object> p in (List<object>)root["products"])
            {
                var item = new ProductCatalogItem();
                item.id = p.ContainsKey("id") ? (string)p["id"] : null;
                item.type = p.ContainsKey("type") ? (ProductType)Convert.ToInt32(p["type"]) : ProductType.Consumable;
                if (p.ContainsKey("storeIDs"))
                {
                    foreach (Dictionary<string, object> s in (List<object>)p["storeIDs"])
                    {
                        item.allStoreIDs.Add(new StoreID { store = (string)s["store"], id = (string)s["id"] });
                    }
                }
                catalog._products.Add(item);
            }
            return catalog;
        }
    }
}
