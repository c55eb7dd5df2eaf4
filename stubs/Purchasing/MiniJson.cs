// Stands in for Unity IAP's MiniJson (UnityEngine.Purchasing): decodes JSON text into
// Dictionary<string, object>, List<object>, double, string, bool or null.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class MiniJson
    {
        /// <summary>
        /// Null when the text is not JSON.
        /// </summary>
        public static object JsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (var doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dic = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject())
                    {
                        dic[p.Name] = ToObject(p.Value);
                    }
                    return dic;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    // Every number becomes a double here; MiniJSON gives a long for a number
                    // without a decimal point and a double otherwise.
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
