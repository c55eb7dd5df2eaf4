/*
 * When clicked, opens the configured window with the optional child name, but only while
 * StateModel's Vip flag is false; for VIP players the click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenUIComponten : MonoBehaviour, IPointerClickHandler
{
    public WindowType type;
    public string child;

    public void OnPointerClick(PointerEventData eventData)
    {
        StateModel stateModel = Singleton<ModelManager>.Instance.GetModel<StateModel>();
        bool isvip = stateModel.Vip.Value;             //隐藏功能按钮
        if (!isvip)
        {
            UIManager.Instance.ShowView(type, child);
        }
    }
}
