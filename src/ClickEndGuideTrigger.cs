/*
 * Passes a click through this object to the first other object under its centre that handles
 * clicks, and then ends the linked guide step. The hit test uses this object's position, not where
 * the pointer landed.
 */
using Dorrimex.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickEndGuideTrigger : MonoBehaviour, IPointerClickHandler
{
    public GuideItem guideItem;

    public void OnPointerClick(PointerEventData eventData)
    {
        List<RaycastResult> raycastResults = new List<RaycastResult>();

        // Overwrites the pointer position with this object's screen-space centre, so the raycast
        // finds what lies beneath the trigger.
        eventData.position = eventData.pressEventCamera.WorldToScreenPoint(transform.position);
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, raycastResults);

        for (int i = 0; i < raycastResults.Count; i++)
        {
            var go = raycastResults[i].gameObject;

            if (go == gameObject)
                continue;

            var handler = go.GetComponent<IPointerClickHandler>();
            if (handler != null)
            {
                // With no guideItem assigned, the loop still stops at the first handler but never
                // calls it, so the click goes nowhere.
                if (guideItem)
                {
                    handler.OnPointerClick(eventData);
                    guideItem.Stop();
                }
                break;
            }
        }
    }
}
