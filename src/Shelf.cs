/*
 * A saved shelf at a position holding a list of ShelfSlot. A new shelf starts with two slots, the
 * first unlocked and the second locked, while a loaded shelf takes its slots from the saved data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class Shelf : ISerializable
{
    [Serialize("shelfSlots", false)]
    public readonly List<ShelfSlot> shelfSlots = new List<ShelfSlot>();

    [Serialize("pos", false)]
    public int pos { get; set; }

    public Shelf()
    {
        shelfSlots.Add(new ShelfSlot() { isLock = false });
        // Left to the ShelfSlot constructor, which makes this second slot locked.
        shelfSlots.Add(new ShelfSlot() { });
    }

    public Shelf(SerializationInfo info, StreamingContext context)
    {
        this.Deserialize(info);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        this.Serialize(info);
    }
}
