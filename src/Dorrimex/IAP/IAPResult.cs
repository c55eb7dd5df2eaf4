using System.Collections.Generic;
using LitJson;

namespace Dorrimex.IAP
{
    /// <summary>
    /// An answer of the native store: a JSON object of strings, Code ("0" success), ProductID,
    /// Value and Reason.
    /// </summary>
    public class IAPResult
    {
        public const string CODE_SUCCESS = "0";
        private readonly Dictionary<string, string> _values;

        /// <summary>
        /// An empty message (no answer) reads as a failure.
        /// </summary>
        public IAPResult(string msg)
        {
            _values = string.IsNullOrEmpty(msg) ? new Dictionary<string, string>() : JsonMapper.ToObject<Dictionary<string, string>>(msg);
        }

        public bool IsSuccess { get { return this["Code"] == CODE_SUCCESS; } }

        /// <summary>
        /// Why it failed; null when the store gave no reason.
        /// </summary>
        public string Reason { get { return this["Reason"]; } }

        /// <summary>
        /// Null for a key the answer does not hold.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value;
                return _values.TryGetValue(key, out value) ? value : null;
            }
        }
    }
}
