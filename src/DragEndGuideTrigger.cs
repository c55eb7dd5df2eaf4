/*
 * Forwards a drop on this guide overlay to the first real drop target beneath its centre, and then
 * ends the linked guide step.
 */
using Dorrimex.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragEndGuideTrigger : MonoBehaviour, IDropable
{
    public GuideItem guideItem;

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        List<RaycastResult> raycastResults = new List<RaycastResult>();

        eventData.position = eventData.pressEventCamera.WorldToScreenPoint(transform.position);
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, raycastResults);

        for (int i = 0; i < raycastResults.Count; i++)
        {
            var go = raycastResults[i].gameObject;

            if (go == gameObject)
                continue;

            var handler = go.GetComponent<IDropable>();
            // DropMask objects accept drops but do nothing, so they are passed over to reach the
            // actual target.
            if (handler is DropMask)
                continue;
            if (handler != null)
            {
                if (guideItem)
                {
                    handler.OnDrop(obj, eventData);
                    guideItem.Stop();
                }
                break;
            }
        }
        // Returns false whether or not the drop was forwarded.
        return false;
    }
}
