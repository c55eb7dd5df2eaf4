/*
 * Drop target that ignores whatever is dropped and always returns false.
 */
using Dorrimex.Event;
using UnityEngine;
using UnityEngine.EventSystems;

public class DropMask : GameBehaviour,IDropable
{
    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        return false;
    }
}
