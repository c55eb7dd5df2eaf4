/*
 * Binds the child TableSlotItem views to GameModel.tableSlots by index, shows only as many views
 * as there are slots, and places the add button over the first unused view. Each view gets a
 * ViewIdentity whose localID is set to its index. Added slots and element exchanges are routed to
 * views by slot pos. The earnings effect is shown while any EarningsMultiplied buff exists.
 */
using Dorrimex.UI;
using UnityEngine;

public class TableSlotItemController : GameBehaviour
{
    public GameObject addButton;
    public GameObject earningBuffEffect;
    public Identity identity;
    private GameModel gameModel;
    private TableSlotItem[] slotItems;

    protected override void Awake()
    {
        base.Awake();
        slotItems = GetComponentsInChildren<TableSlotItem>();
        for (var i = 0; i < slotItems.Length; i++)
        {
            var viewIdentity = slotItems[i].gameObject.AddComponent<ViewIdentity>();
            viewIdentity.Identity = identity;
            viewIdentity.Identity.localID = i.ToString();
        }

        gameModel = GetModel<GameModel>();
    }

    protected override void Start()
    {
        base.Start();
        UpdateView();
        UpdateEffect();
    }

    public TableSlotItem FindTableSlotByElement(Element element)
    {
        foreach (var slotItem in slotItems)
        {
            // Compares with the element each view currently displays. Returns null when no view
            // shows it.
            if (slotItem.curElement.element == element)
            {
                return slotItem;
            }
        }

        return null;
    }

    public void UpdateView()
    {
        var tableSlots = GetModel<GameModel>().tableSlots;
        for (var i = 0; i < slotItems.Length; i++)
        {
            var slotItem = slotItems[i];
            // Example: with 6 views and 4 slots, views 0 to 3 are bound and shown, views 4 and 5
            // are hidden, and the add button is moved onto view 4.
            if (i < tableSlots.Count)
            {
                var tableSlot = tableSlots[i];
                slotItem.SetData(tableSlot);
                slotItem.gameObject.SetActive(true);
            }
            else
            {
                slotItem.gameObject.SetActive(false);
            }
        }

        UpdateAddButtonPos();
    }

    private void UpdateAddButtonPos()
    {
        var tableSlots = GetModel<GameModel>().tableSlots;
        // When every view is in use, or when Vip is true, the add button is hidden.
        if (tableSlots.Count >= slotItems.Length)
        {
            addButton.gameObject.SetActive(false);
            return;
        }

        if (GetModel<StateModel>().Vip.Value == true)
        {
            addButton.gameObject.SetActive(false);
        }
        else if (slotItems.Length > tableSlots.Count)
        {
            addButton.gameObject.SetActive(true);
            // The button takes the world position of the view at index tableSlots.Count, which is
            // the first view without a slot.
            addButton.transform.position = slotItems[tableSlots.Count].transform.position;
        }
    }

    [ListenEventType(GameEvent.OnAddTableSlot)]
    private void UpdateItem(TableSlot slot)
    {
        // slot.pos is used as the view index. A slot beyond the number of views is ignored.
        if (slotItems.Length <= slot.pos) return;

        var item = slotItems[slot.pos];
        item.SetData(slot);
        item.gameObject.SetActive(true);
        UpdateAddButtonPos();
    }

    [ListenEventType(GameEvent.OnExchangeElement)]
    private void OnElementMoved(TableSlot slot1, TableSlot slot2)
    {
        var slotItem1 = slotItems[slot1.pos];
        var slotItem2 = slotItems[slot2.pos];
        // Each view animates from the other view's position, so the two moves play at the same
        // time.
        slotItem1.OnExchangeElement(slotItem2);
        slotItem2.OnExchangeElement(slotItem1);
    }

    /// <summary>
    /// Any BuffEvent refreshes the effect. Start also calls this, so the effect is correct before
    /// the first event arrives.
    /// </summary>
    [ListenAllEvent(typeof(BuffEvent))]
    private void UpdateEffect()
    {
        var buffData = GetModel<BuffModel>().GetBuffsByType(BuffModel.BuffType.EarningsMultiplied);
        earningBuffEffect.gameObject.SetActive(buffData.Count > 0);
    }
}
