using UnityEngine;

namespace Dorrimex.IAP
{
    /// <summary>
    /// Scene component like ADManager: its Awake sets Instance and adds the platform store, which
    /// starts itself from IAPConfig.
    /// </summary>
    public class IAPManager : MonoBehaviour
    {
        public static IAPManager Instance { get; private set; }

        private IAPBase _iap;

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _iap = gameObject.AddComponent<IAPGooglePlay>();
        }

        /// <summary>
        /// The answer comes as IApPEvent.OnCheckSubscribe.
        /// </summary>
        public void CheckSubscribe(string productId)
        {
            _iap.CheckSubscribe(productId);
        }
    }
}
