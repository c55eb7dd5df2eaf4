/*
 * On click, shares ADConfig's link, title and description through the Facebook SDK, then logs an
 * App, Share event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Dorrimex.AD;
using Facebook.Unity;
using System;
using Dorrimex.SDK;
using Dorrimex.Analysis;
using UI;

namespace UI
{
    public class UIShareBtn : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            SDKDebug.Log("FB Share");
            // new Uri throws if ShareUrl is null or not an absolute URI, which skips both the
            // share and the event.
            FB.ShareLink(new Uri(ADConfig.Ins.ShareUrl), ADConfig.Ins.ShareTitle, ADConfig.Ins.ShareDesc, null, null);
            AnalysisManager.Instance.Event("App", "Share", string.Empty, 1);

        }
    }
}
