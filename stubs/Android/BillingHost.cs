// Stands in for the native billing library the game's IAPAndroidBase calls through AndroidHelper (the
// Java class com.Dorrimex.IAP.IAPManager). It holds no purchase: it starts, and reports every product
// as not subscribed. Answers are JSON objects: Code ("0" success), ProductID, Value.
using System.Collections.Generic;
using System.Text.Json;

namespace com.Dorrimex.IAP
{
    public class IAPManager
    {
        private static IAPManager _instance;

        public static IAPManager getInstance()
        {
            return _instance ?? (_instance = new IAPManager());
        }

        /// <summary>
        /// info: the store settings and products, as JSON.
        /// </summary>
        public string init(string info)
        {
            return Answer("0", null, null);
        }

        public string checkSubscribe(string productId)
        {
            return Answer("0", productId, "false");
        }

        private static string Answer(string code, string productId, string value)
        {
            var answer = new Dictionary<string, string> { { "Code", code } };
            if (productId != null)
            {
                answer["ProductID"] = productId;
                answer["Value"] = value;
            }
            return JsonSerializer.Serialize(answer);
        }
    }
}
