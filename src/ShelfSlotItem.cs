/*
 * Shows one shelf slot and accepts element drops onto it. A locked slot shows its lock; an open
 * slot shows the ShelElementItem for its element, or nothing if it is empty. It redraws when
 * SetData gets a different slot or when OnShelfSlotUpdate names this slot, and the put-on and
 * take-off sounds play only on those later updates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShelfSlotItem : GameBehaviour, IDropable
{
    public ShelElementItem curElement;
    public GameObject lockObj;
    public Transform effectPos;

    public ShelfSlot shelfSlot { get; private set; }

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        var elementItem = obj.GetComponent<ElementItemView>();
        //把吃泡面放在货架齐
        if (elementItem)
        {
            // The move is only requested through the dispatched event; the slot view changes once
            // OnShelfSlotUpdate arrives for it.
            elementItem.MoveToShelfSlot(shelfSlot);
        }

        return false;
    }


    public void SetData(ShelfSlot data)
    {
        // Binding the same slot again does nothing; a new slot is drawn with isInit true, so no
        // sound plays.
        if (shelfSlot != data)
        {
            shelfSlot = data;
            UpdateView(true);
        }
    }

    public void UpdateView(bool isInit = false)
    {
        if (shelfSlot.isLock)
        {
            lockObj.gameObject.SetActive(true);
            curElement.gameObject.SetActive(false);
        }
        else
        {
            lockObj.gameObject.SetActive(false);
            if (shelfSlot.element != null)
            {
                curElement.gameObject.SetActive(true);
                curElement.SetData(shelfSlot.element);

                // The put-on effect plays on first binds as well; only the sounds depend on
                // isInit.
                BaseScriptConfig<EffectConfig>.Instance.PutOnEffect(effectPos);
                if (!isInit)
                {
                    AudioManager.PlayClip(AudioManager.Clip.上架);
                }

            }
            else
            {
                // Reset clears the shelf item's element and its running reveal before the item is
                // hidden.
                curElement.Reset();
                curElement.gameObject.SetActive(false);
                if (!isInit)
                {
                    AudioManager.PlayClip(AudioManager.Clip.下架);
                }
            }
        }
    }

    [ListenEventType(GameEvent.OnShelfSlotUpdate, 0)]
    void OnShelfSlotUpdate(ShelfSlot slot)
    {
        if (this.shelfSlot == slot)
        {
            UpdateView();
        }
    }
}
