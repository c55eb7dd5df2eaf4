/*
 * Lets an object be dragged with smoothing and dropped onto an IDropable. OnDrag only records the
 * pointer's world position. Update eases the transform toward that position, and OnEndDrag hands
 * owner to the first drop target found under the pointer.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragableComponent : GameBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Shared by all instances: it holds the event of the drag in progress and is cleared when that
    /// drag ends.
    /// </summary>
    public static PointerEventData currentEventData;
    public GameObject owner;

    public event Action onBeginDrag;
    public event Action onEndDrag;
    /// <summary>
    /// Only blocks starting a drag; a drag already under way still ends normally.
    /// </summary>
    public bool active = true;
    public bool IsDraging { get; private set; }
    public float speed = 20;
    private Vector3 curpos=Vector3.zero;
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!active)
        {
            return;
        }
        if (IsDraging)
        {
            return;
        }
        IsDraging = true;
        onBeginDrag?.Invoke();
        currentEventData = eventData;
    }

    public void OnDrag(PointerEventData eventData)
    {

        currentEventData = eventData;
        curpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        curpos.z = 0;
 
     
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!IsDraging)
        {
            return;
        }
        curpos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        curpos.z = 0;
        IsDraging = false;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
        IDropable dropAble = null;
        if (onEndDrag!=null)
        {
            onEndDrag();
        }
        for (int i = 0; i < raycastResults.Count; i++)
        {
            GameObject hitObject = raycastResults[i].gameObject;
            if (hitObject == gameObject)
            {
                // The dragged object itself is skipped, and the first hit carrying an IDropable,
                // in the EventSystem's raycast order, wins.
                continue;
            }
            IDropable drop = hitObject.GetComponent<IDropable>() ;
            if (drop == null)
            {
                continue;
            }
            dropAble = drop;
            break;

        }
        if (dropAble != null)
        {
            dropAble.OnDrop(owner, eventData);
        }
        currentEventData = null;

    }

    void Update()
    {
        if (curpos != Vector3.zero&& IsDraging)
        {
            // Each frame eases a fraction of the remaining gap: at 60 fps with speed 20, about a
            // third of it.
            transform.position = Vector3.Lerp(transform.position, curpos, Time.deltaTime * speed);
        }
    }
}
