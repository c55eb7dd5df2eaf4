/*
 * Finds the first shelf slot view, among the child ShelfItemView components, whose slot is
 * unlocked and holds no element. It only searches after GameModel reports that an empty shelf slot
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShelItemController : GameBehaviour
{
    private ShelfItemView[] childs;
    private GameModel gameModel;

    protected override void Awake()
    {
        base.Awake();
        gameModel = GetModel<GameModel>();
    }

    public ShelfSlotItem FindEmptyShelfSlot()
    {
        // The slot GameModel returns is only used as a gate. The view that is returned is chosen
        // by its own scan.
        var shelfSlot = gameModel.FindEmptyShelfSlot();
        if (shelfSlot == null) return null;

        // The children are cached on first use, so shelf views added after that are never
        // searched.
        if (childs == null) childs = GetComponentsInChildren<ShelfItemView>();
        if (childs == null) return null;

        foreach (var child in childs)
        {
            foreach (var slotItem in child.slotItems)
            {
                if (slotItem.shelfSlot != null && slotItem.shelfSlot.isLock == false &&
                    slotItem.shelfSlot.element == null) return slotItem;
            }
        }

        return null;
    }
}
