using System;
using Dorrimex.CrossPlatform;
using LitJson;

namespace Dorrimex.IAP
{
    /// <summary>
    /// Native store variant, like ADAndroidBase: Send methods call the native billing object by
    /// name, and its answers (JSON, read by IAPResult) go to the Receive methods.
    /// </summary>
    public class IAPAndroidBase : IAPBase
    {
        private AndroidHelper _androidHelper;

        protected AndroidHelper AndroidHelper
        {
            get
            {
                return _androidHelper ?? (_androidHelper = new AndroidHelper(IAPGlobal.DefaultIAPPackageName, "getInstance"));
            }
        }

        #region Receive
        public void OnJavaInit(string msg)
        {
            OnInit(new IAPResult(msg).IsSuccess);
        }

        public void OnJavaCheckSubscribe(string msg)
        {
            this.Dispatch(IApPEvent.OnCheckSubscribe, new IAPResult(msg));
        }
        #endregion

        #region Send
        /// <summary>
        /// The native store gets the settings and products as JSON.
        /// </summary>
        public override void Init(IAPInitInfo info, Action<bool> callback)
        {
            base.Init(info, callback);
            OnJavaInit(AndroidHelper.Invoke<string>("init", JsonMapper.ToJson(info)));
        }

        public override void CheckSubscribe(string productId)
        {
            OnJavaCheckSubscribe(AndroidHelper.Invoke<string>("checkSubscribe", productId));
        }
        #endregion
    }
}
