using System;
using UnityEngine;

namespace Dorrimex.IAP
{
    /// <summary>
    /// Every member is a no-op default, like ADBase. A platform subclass overrides what its store
    /// supports and reports through OnInit and IApPEvent.
    /// </summary>
    public class IAPBase : MonoBehaviour
    {
        private Action<bool> _onInit;

        /// <summary>
        /// The settings and products Init was given.
        /// </summary>
        public IAPInitInfo Info { get; private set; }

        public virtual void Init(IAPInitInfo info, Action<bool> callback)
        {
            Info = info;
            _onInit = callback;
        }

        /// <summary>
        /// Hands the result to Init's callback; a started store is announced as IApPEvent.OnInit.
        /// </summary>
        public virtual void OnInit(bool success)
        {
            if (_onInit != null)
            {
                _onInit(success);
            }
            if (success)
            {
                this.Dispatch(IApPEvent.OnInit);
            }
        }

        /// <summary>
        /// The answer comes as IApPEvent.OnCheckSubscribe with an IAPResult (ProductID, Value).
        /// </summary>
        public virtual void CheckSubscribe(string productId) { }
    }
}
