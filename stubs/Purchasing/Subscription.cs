// Stands in for Unity IAP's subscription reader (UnityEngine.Purchasing.SubscriptionManager): the
// stand-in store keeps no subscription, so every product reads as not subscribed.
using System;

namespace UnityEngine.Purchasing
{
    public enum Result { True, False, Unsupported }

    public class SubscriptionManager
    {
        private readonly Product _product;

        public SubscriptionManager(Product product, string intro_json)
        {
            _product = product;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            // The receipt is never read here; Unity's getSubscriptionInfo parses it and throws
            // when the product has none.
            return new SubscriptionInfo(_product.definition.id);
        }
    }

    public class SubscriptionInfo
    {
        private readonly string _productId;

        internal SubscriptionInfo(string productId)
        {
            _productId = productId;
        }

        public string getProductId() { return _productId; }

        public DateTime getPurchaseDate() { return DateTime.MinValue; }

        public DateTime getExpireDate() { return DateTime.MinValue; }

        public Result isSubscribed() { return Result.False; }

        public Result isExpired() { return Result.True; }

        public Result isCancelled() { return Result.False; }

        public Result isFreeTrial() { return Result.False; }

        public Result isAutoRenewing() { return Result.False; }

        public TimeSpan getRemainingTime() { return TimeSpan.Zero; }

        public Result isIntroductoryPricePeriod() { return Result.False; }

        public string getIntroductoryPrice() { return string.Empty; }

        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }

        public long getIntroductoryPricePeriodCycles() { return 0; }
    }
}
