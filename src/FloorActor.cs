/*
 * Acts as the floor's drop target: a dropped element tile is sent to the first empty shelf slot
 * that GameModel finds, nothing happens if there is none, and OnDrop returns false in every case.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloorActor : GameBehaviour, IDropable
{
    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {

        var elementItem = obj.GetComponent<ElementItemView>();
        //把元素放在货架齐
        if (elementItem)
        {
            var shelfSlot = this.GetModel<GameModel>().FindEmptyShelfSlot();
            if (shelfSlot != null)
            {
                elementItem.MoveToShelfSlot(shelfSlot);
            }
        }
        return false;
    }
}
