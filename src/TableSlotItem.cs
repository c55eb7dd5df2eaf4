/*
 * The view for one table slot. It owns a single ElementItemView, created in Awake, and shows,
 * hides or refreshes it whenever the bound TableSlot raises OnElementChange. Dropping a different
 * element on it asks that element to move into this slot. An exchange is animated from the other
 * slot's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TableSlotItem : GameBehaviour, IDropable
{
    public ElementItemView curElement { get; private set; }
    public Transform pos;

    public GameObject prefab;

    private TableSlot tableSlot;

    protected override void Awake()
    {
        base.Awake();
        // The element view is created once and reused. It stays hidden until a slot holding an
        // element is bound.
        curElement = Spawn(prefab).GetComponent<ElementItemView>();
        curElement.transform.SetParent(pos);
        curElement.transform.localScale = Vector3.one;
        curElement.transform.localPosition = new Vector3(0, 0, -1);
        curElement.gameObject.SetActive(false);
    }

    public void SetData(TableSlot slot)
    {
        if (tableSlot != slot)
        {
            // Unsubscribing from the previous slot stops that slot's changes from redrawing this
            // view.
            if (tableSlot != null) tableSlot.OnElementChange -= UpdateView;
            tableSlot = slot;
            tableSlot.OnElementChange += UpdateView;
            UpdateView();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The slot outlives this view, so the view leaves its event when it is destroyed.
        if (tableSlot != null) tableSlot.OnElementChange -= UpdateView;
    }

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        var elementView = obj.GetComponent<ElementItemView>();
        // Dropping this slot's own element view back onto it is ignored.
        if (elementView && elementView != curElement)
        {
            elementView.MoveToTableSlot(tableSlot);
        }

        // Returns false whether or not a move was requested.
        return false;
    }

    public void UpdateView()
    {
        if (tableSlot.element != null)
        {
            curElement.gameObject.SetActive(true);
            // Parent, scale and a z of -1 are set again on every refresh, so any change made to
            // them elsewhere is undone.
            curElement.transform.SetParent(pos);
            curElement.transform.localScale = Vector3.one;
            curElement.transform.localPosition = new Vector3(0, 0, -1);
            curElement.SetData(tableSlot.element, tableSlot);
        }
        else
        {
            // An empty slot resets and hides the reused view instead of destroying it.
            curElement.Reset();
            curElement.gameObject.SetActive(false);
        }
    }

    public void OnExchangeElement(TableSlotItem origin)
    {
        curElement.ShowExchangeAnim(origin.pos.transform.position);
    }
}
