/*
 * Represents a shopper whose position, spend, goods and actor are saved through the Serialize
 * attributes. TakeGoodsFromShelf looks up a shelf in GameModel by position and reads every
 * unlocked, filled slot on it. It adds each item's earning to cost and its level to goods, then
 * raises OnTakeGoods once if anything was taken.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class Customer : Entity
{
    [Serialize("cost", false)]
    public double cost = 0;
    [Serialize("posX", false)]
    public float x;
    [Serialize("posY", false)]
    public float y;
    [Serialize("posZ", false)]
    public float z;
    [Serialize("posIndex", false)]
    public int posIndex = 0;
    [Serialize("blasketId", false)]
    public int blasketId = 0;
    [Serialize("moveSpeed", false)]
    public float moveSpeed = 1;
    [Serialize("goods", false)]
    public List<int> goods = new List<int>();
    [Serialize("actorId", false)]
    public int actorId = 1;

    /// <summary>
    /// Has no Serialize attribute, unlike the fields above it.
    /// </summary>
    public float animSpeed = 1;

    public event Action OnTakeGoods;

    public Customer() : base()
    {

    }

    public Customer(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }

    /// <summary>
    /// Resolved from config on every read, keyed by actorId rather than by the entity's own id.
    /// </summary>
    public GameConfig.GuestVaule Vo { get { return GetConfig<GameConfig.GuestVaule>(actorId); } }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Dropping the handlers lets a destroyed customer stop holding on to its subscribers.
        OnTakeGoods = null;
    }

    /// <summary>
    /// Position is kept as three separate serialized floats, and this property packs and unpacks
    /// them as a Vector3.
    /// </summary>
    public Vector3 Pos
    {
        set
        {
            x = value.x;
            y = value.y;
            z = value.z;
        }
        get
        {
            return new Vector3(x, y, z);
        }
    }

    public void TakeGoodsFromShelf(int id)
    {
        var shelf = GetModel<GameModel>().GetShelfByPos(id);
        if (shelf == null)
        {
            return;
        }
        // Tracks whether any slot gave goods, so the event fires at most once per call, not once
        // per slot.
        bool isTake = false;
        foreach (var slot in shelf.shelfSlots)
        {
            // Locked slots and empty slots add nothing, even if an element id is stored in them.
            if (!slot.isLock && slot.element != null)
            {
                cost += slot.element.Vo.sanckEarning;
                goods.Add(slot.element.Level);
                isTake = true;
            }
        }
        if (isTake && OnTakeGoods != null)
        {
            OnTakeGoods();
        }

    }
}
