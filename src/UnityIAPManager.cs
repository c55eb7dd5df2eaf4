/*
 * Bridges Unity IAP to the game's event system. Awake registers the products of the default
 * product catalog and starts initialization with this component as the store listener. Once the
 * store reports back, OnInitialized keeps the controller, caches subscription details for owned
 * subscription products and dispatches OnPurchaseInitialized. BuyProduct starts purchases, the
 * purchase outcome callbacks are forwarded as OnPurchaseFailed and ProcessPurchase events carrying
 * the product id, and GetSubscriptionInfo reads the cache filled during initialization.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Passed to the Google Play configuration in Awake before initialization starts, so it has to
    /// be set in the inspector beforehand.
    /// </summary>
    [TextArea]
    public string GooglePublicKey;
    IStoreController storeController;
    IGooglePlayStoreExtensions googlePlayStoreExtensions;
    IAppleExtensions appleExtensions;

    /// <summary>
    /// Assigned in Awake, so the last component to wake up is the one kept.
    /// </summary>
    public static UnityIAPManager Instance;
    /// <summary>
    /// Keyed by the catalog product id, not the store-specific id, and filled only in
    /// OnInitialized.
    /// </summary>
    Dictionary<string, SubscriptionInfo> SubscriptionInfoDic = new Dictionary<string, SubscriptionInfo>();


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized ");
        storeController = controller;
        appleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Introductory price details keyed by store-specific id; the lookup below tolerates a null
        // dictionary or a missing id by passing null intro data.
        var product_dic = appleExtensions.GetIntroductoryPriceDictionary();
        Debug.Log("Available items:");
        foreach (var item in storeController.products.all)
        {
            Debug.Log("id=" + item.definition.id + "  store_id = " + item.definition.storeSpecificId);
            // Only products the store currently offers are inspected, so a subscription that is
            // not available to purchase is never cached.
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
                //subscription manager only collects info 
                //for products that have purchased by 1.19+ version of the SDK
                //and need at least one successful purchase has been made
                if (item.receipt != null)
                {
                    if (item.definition.type == ProductType.Subscription)
                    {
                        //the product need to be purchased by 1.19+ sdk to use this api
                        if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
                        {
                            // A null intro_json is passed when there is no introductory price
                            // entry for this product.
                            string intro_json = product_dic == null || !product_dic.ContainsKey(item.definition.storeSpecificId) ? null : product_dic[item.definition.storeSpecificId];
                            SubscriptionManager p = new SubscriptionManager(item, intro_json);
                            SubscriptionInfo info = p.getSubscriptionInfo();
                            Debug.Log("product id is: " + info.getProductId());
                            Debug.Log("purchase date is: " + info.getPurchaseDate());
                            Debug.Log("subscription next billing date is: " + info.getExpireDate());
                            Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                            Debug.Log("is expired? " + info.isExpired().ToString());
                            Debug.Log("is cancelled? " + info.isCancelled());
                            Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                            Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                            Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                            Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                            Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                            Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                            Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());

                            // A later initialization overwrites the entry for the same product id.
                            SubscriptionInfoDic[item.definition.id] = info;
                        }
                        else
                        {
                            Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use " +
                                "this class.");
                        }
                    }
                    else
                    {
                        Debug.Log("the product is not a subscription product");
                    }
                }
                else
                {
                    Debug.Log("the product should have a valid receipt");
                }
            }
        }
        // Dispatched after the cache is filled, so listeners can query GetSubscriptionInfo right
        // away.
        EventManager.Instance.Dispatch("OnPurchaseInitialized");
    }

    /// <summary>
    /// Decides whether a receipt carries the data SubscriptionManager needs. The receipt must be
    /// JSON with Store and Payload keys. Google Play payloads are unwrapped three levels deep
    /// (payload, its json field, then its developerPayload field) and accepted only when the
    /// innermost object has both is_free_trial and has_introductory_price_trial keys. Apple App
    /// Store, Amazon and Mac App Store receipts are accepted outright, and any other store is
    /// rejected.
    /// </summary>
    private bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
    {
        var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);

        if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
        {
            Debug.Log("The product receipt does not contain enough information");
            return false;
        }

        var store = (string)receipt_wrapper["Store"];
        var payload = (string)receipt_wrapper["Payload"];

        if (payload != null)
        {
            switch (store)
            {
                case "GooglePlay":
                    {
                        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                        if (!payload_wrapper.ContainsKey("json"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                            return false;
                        }

                        // Each nested value is itself a JSON string, so every level needs a fresh
                        // decode.
                        var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                        if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                            return false;
                        }

                        var developerPayloadJSON = (string)original_json_payload_wrapper["developerPayload"];
                        var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                        if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                            return false;
                        }

                        return true;
                    }
                case "AppleAppStore":
                case "AmazonApps":
                case "MacAppStore":
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns null for unknown ids and for every product until OnInitialized has cached it.
    /// </summary>
    public SubscriptionInfo GetSubscriptionInfo(string id)
    {
        if (SubscriptionInfoDic.ContainsKey(id))
        {
            return SubscriptionInfoDic[id];
        }
        return null;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed " + error);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("OnPurchaseFailed " + i.definition.id + " reason:" + p);
        EventManager.Instance.Dispatch("OnPurchaseFailed", i.definition.id, p);
    }

    /// <summary>
    /// Returning Complete tells Unity IAP the purchase is finished and will not be delivered again,
    /// so granting the item relies on handlers of the ProcessPurchase event dispatched here.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("ProcessPurchase " + e.purchasedProduct.definition.id);
        EventManager.Instance.Dispatch("ProcessPurchase", e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Does nothing, silently, until initialization has supplied a controller.
    /// </summary>
    public void BuyProduct(string id)
    {
        if (storeController == null)
        {
            return;
        }
        storeController.InitiatePurchase(id);
    }

    

    void Awake()
    {
        Instance = this;

        // The standard module supplies the default stores for the running platform.
        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(GooglePublicKey);

        SetBuilder(builder);

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Adds each valid catalog product to the builder; products with store-specific IDs register
    /// each ID with its store, and the rest use the catalog id on every store.
    /// </summary>
    void SetBuilder(ConfigurationBuilder builder)
    {
        var catalog = ProductCatalog.LoadDefaultCatalog();

        foreach (var item in catalog.allValidProducts)
        {
            if (item.allStoreIDs.Count > 0)
            {
                var ids = new IDs();
                foreach (var storeID in item.allStoreIDs)
                {
                    ids.Add(storeID.id, storeID.store);
                }
                builder.AddProduct(item.id, item.type, ids);
            }
            else
            {
                builder.AddProduct(item.id, item.type);
            }
        }
    }
}
