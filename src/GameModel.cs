/*
 * Holds the board state: table slots, shelves and their slots, a queue of elements waiting for
 * table space, table elements keyed by guid, and customers. AddElementOnTable and
 * RemoveElementOnTable keep slot contents and tableElements in step, and GameController uses them
 * together with the Find lookups. The model also computes earning rates from selling elements,
 * buffs and bonuses. FindCanMergeElement picks the next pair for auto merge.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System;
[System.Serializable]
public class GameModel : Model
{
    [Serialize(nameof(tableSlots))]
    public readonly List<TableSlot> tableSlots = new List<TableSlot>();
    [Serialize(nameof(shelfes))]
    public readonly List<Shelf> shelfes = new List<Shelf>();
    /// <summary>
    /// Elements waiting for an empty table slot; GameController dequeues one per frame.
    /// </summary>
    [Serialize(nameof(queue))]
    public readonly Queue<Element> queue = new Queue<Element>();
    /// <summary>
    /// Every element on the table, keyed by guid. Each one is expected to sit in a table slot,
    /// because FindCanMergeElement and RemoveElementOnTable look up its slot.
    /// </summary>
    [Serialize(nameof(tableElements))]
    public readonly Dictionary<Guid, Element> tableElements = new Dictionary<Guid, Element>();
    [Serialize(nameof(customers))]
    public readonly List<Customer> customers = new List<Customer>();
    /// <summary>
    /// 记录最大元素等级
    /// </summary>
    [Serialize(nameof(MaxElementLevel))]
    public int MaxElementLevel = 1;
    [Serialize(nameof(maxLvElementCount))]
    public TriggerValue<int> maxLvElementCount = new TriggerValue<int>(0);

    /// <summary>
    /// Multiplies the customer spawn rate in GameController, which treats values below 1 as 1.
    /// </summary>
    public float DebugSpeed = 1;

    public GameModel()
    {
    }

    public GameModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Returns the first of positions 0 to 5 that has no shelf, or -1 when all six are taken.
    /// </summary>
    public int GetEmptyShelfPos()
    {
        for (int i = 0; i < 6; i++)
        {
            Shelf shelf = shelfes.Find(a => a.pos == i);
            if (shelf == null)
            {
                return i;
            }
        }
        return -1;
    }

    public Shelf GetShelfByPos(int pos)
    {
        return shelfes.Find(a => a.pos == pos);
    }

    public TableSlot GetTableSlotByPos(int pos)
    {
        foreach (var slot in tableSlots)
        {
            if (slot != null)
            {
                if (slot.pos == pos)
                {
                    return slot;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 找出没有元素的格子
    /// </summary>
    /// <returns></returns>
    public TableSlot FindEmptyTableSlot()
    {
        // Returns the first empty slot in list order, so new elements fill the slots from the
        // front.
        foreach (var slot in tableSlots)
        {
            if (slot != null && slot.element == null)
            {
                return slot;
            }
        }
        return null;
    }
    /// <summary>
    /// 找出元素在哪一个格子
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public TableSlot FindTableSlotByElement(Element element)
    {
        foreach (var slot in tableSlots)
        {
            if (slot.element == element)
            {
                return slot;
            }
        }
        return null;
    }

    public ShelfSlot FindShelfSlotByElement(Element element)
    {
        foreach (var shelf in shelfes)
        {
            foreach (var slot in shelf.shelfSlots)
            {
                if (slot.element == element)
                {
                    return slot;
                }
            }
        }
        return null;
    }

    public ShelfSlot FindEmptyShelfSlot()
    {
        foreach (var shelf in shelfes)
        {
            foreach (var slot in shelf.shelfSlots)
            {
                if (!slot.isLock && slot.element == null)
                {
                    return slot;
                }
            }
        }
        return null;
    }
    public int GetElementCountByLevel(int level)
    {
        int count = 0;
        foreach (var slot in tableSlots)
        {
            if (slot.element != null)
            {
                if (slot.element.Level == level)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public List<Element> GetSellingElements()
    {
        List<Element> elements = new List<Element>();
        foreach (var item in tableElements)
        {
            if (item.Value.state == Element.State.Selling)
            {
                elements.Add(item.Value);
            }
        }

        return elements;
    }

    /// <summary>
    /// Sums SecondEarning over the selling elements and multiplies by the earnings and speed
    /// multipliers: 10 × 1.2 × 1.5 = 18.
    /// </summary>
    public double GetCurrentEarningPerSecond()
    {
        var elements = GetSellingElements();
        double value = GetEarningSpeed(elements);
        var buffModel = this.GetModel<BuffModel>();
        float factor = buffModel.GetValueByType(BuffModel.BuffType.EarningsMultiplied)
            * buffModel.GetValueByType(BuffModel.BuffType.SpeedMultiplied);
        return value * factor;
    }

    public double GetEarningSpeed(List<Element> es)
    {
        float value = es.Sum(a => a.Vo.SecondEarning);
        return value;
    }

    /// <summary>
    /// Estimates offline income as if the highest-level elements filled the shelves.
    /// </summary>
    public double GetOffLineEarningSpeed()
    {
        // Counts every shelf slot, locked or not.
        int slotCount = 0;
        foreach (var shelf in this.shelfes)
        {
            slotCount += shelf.shelfSlots.Count;
        }
        List<Element> list = this.tableElements.Values.ToList();
        list.Sort((a, b) =>
        {
            return b.Level.CompareTo(a.Level);
        });
        List<Element> sells = new List<Element>();
        // With 4 slots and levels 7, 5, 5, 3, 2, the first four after the descending sort are
        // summed.
        for (int i = 0; i < list.Count && i < slotCount; i++)
        {
            sells.Add(list[i]);
        }
        double value = GetEarningSpeed(sells);
        // Applies the technology rate, then 1.2 for VIP, then the OfflineRevenue factor from basic
        // data.
        double value2 = value * (1 + this.GetModel<TechnologyModel>().GetCurEarningsRate());
        if (this.GetModel<StateModel>().Vip)
        {
            value2 *= 1.2f;
        }
        return value2 * this.GetModel<StateModel>().basicData.OfflineRevenue;
    }

    public void AddTableSlot()
    {
        // Allows at most 12 table slots; a new slot's pos is its index at creation.
        if (this.tableSlots != null && this.tableSlots.Count < 12)
        {
            TableSlot tableSlot = new TableSlot();
            tableSlot.pos = tableSlots.Count;
            this.tableSlots.Add(tableSlot);
            Dispatch(GameEvent.OnAddTableSlot, tableSlot);
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RegionUnlock", "Type", "Synthetic", "Count", tableSlots.Count);
        }
    }

    public Element AddElementToQueue(Element element)
    {
        queue.Enqueue(element);
        return element;
    }

    public void AddElementOnTable(Element element, TableSlot slot)
    {
        // Does nothing if the slot is already occupied.
        if (slot.element == null)
        {
            tableElements[element.guid] = element;
            slot.element = element;
            Dispatch(GameEvent.OnAddElement, slot);
        }
    }

    public Element GetElementOnTable(Guid guid)
    {
        if (tableElements.ContainsKey(guid))
        {
            return tableElements[guid];
        }
        return null;
    }

    public void RemoveElementOnTable(Element element)
    {
        // Clears the slot and the map entry only for an element that is on the table.
        if (tableElements.ContainsKey(element.guid))
        {
            TableSlot tableSlot = this.FindTableSlotByElement(element);
            tableSlot.element = null;
            tableElements.Remove(element.guid);
        }
    }

    public void AddShelfSlot()
    {
        // Unlocks the first locked slot across the shelves. Only when no slot is locked is a new
        // shelf added, at pos equal to the current shelf count.
        foreach (var item in shelfes)
        {
            foreach (var slot in item.shelfSlots)
            {
                if (slot.isLock)
                {
                    slot.isLock = false;

                    Dispatch(GameEvent.OnShelfSlotUpdate, slot);
                    Dispatch(GameEvent.OnAddShelfSlot);
                    return;
                }
            }
        }

        Shelf shelf = new Shelf
        {
            pos = shelfes.Count,
        };
        shelfes.Add(shelf);
        Dispatch(GameEvent.OnAddShelfSlot);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("RegionUnlock", "Type", "Shelf", "Count", shelfes.Count);
    }

    public void AddCustomer(Customer customer)
    {
        this.customers.Add(customer);
    }

    public void RemoveCustomer(Customer customer)
    {
        this.customers.Remove(customer);
        // Removal also calls the customer's OnDestroy.
        customer.OnDestroy();
    }

    public Element[] FindCanMergeElement()
    {
        List<Element> list = this.tableElements.Values.ToList();
        if (list.Count == 0)
            return null;
        // Sorting by level, then slot pos, makes equal levels adjacent and puts the
        // lowest-positioned pair first.
        list.Sort((a, b) =>
        {
            int sort = a.Level.CompareTo(b.Level);
            if (sort == 0)
            {
                int aPos = this.FindTableSlotByElement(a).pos;
                int bPos = this.FindTableSlotByElement(b).pos;
                sort = aPos.CompareTo(bPos);
            }
            return sort;
        });
        Element current = list[0];
        for (int i = 1; i < list.Count; i++)
        {

            Element element = list[i];
            // Levels 2 at pos 3, 3 at pos 0 and 2 at pos 1 sort to 2@1, 2@3, 3@0 and return [2@1,
            // 2@3]. Pairs at an invalid level are skipped.
            if (current.Level == element.Level && IsLevelValid(element.Level))
            {
                return new Element[] { current, element };
            }
            current = element;
        }
        return null;
    }

    public bool IsLevelValid(int level)
    {
        // Valid levels run from 1 to one below the config count, so max-level elements are never
        // auto merged.
        return level > 0 && level < this.GetConfig<GameConfig.ElemtValueCfg>().configs.Count;
    }
}
