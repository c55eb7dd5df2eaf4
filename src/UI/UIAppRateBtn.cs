/*
 * On a pointer click, logs, opens the market URL from ADConfig, then sends an App, Rate analytics
 * event with value 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Dorrimex.AD;
using Dorrimex.SDK;
using Dorrimex.Analysis;
using UI;

namespace UI
{
    public class UIAppRateBtn : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            SDKDebug.Log("APP Rate");
            Application.OpenURL(ADConfig.Ins.AppMarketUrl);
            AnalysisManager.Instance.Event("App", "Rate", string.Empty, 1);
        }
    }
}
