/*
 * One shelf place that saves an element id and a lock flag. element resolves the id through
 * GameModel's table elements on each read, and storing null saves Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class ShelfSlot : Base, ISerializable
{
    public ShelfSlot() : base()
    {
        // Runs after the false initializer below, so new slots start locked and Shelf has to
        // unlock one explicitly.
        isLock = true;
    }

    public ShelfSlot(SerializationInfo info, StreamingContext context) : base()
    {
        this.Deserialize(info);
    }

    [Serialize("elementId", false)]
    public Guid elementId { get; set; } = Guid.Empty;

    [Serialize("isLock", false)]
    public bool isLock { get; set; } = false;

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        this.Serialize(info);
    }

    public Element element
    {
        get
        {
            return GetModel<GameModel>().GetElementOnTable(elementId);
        }
        set
        {
            if (value == null)
            {
                elementId = Guid.Empty;
            }
            else
            {
                elementId = value.guid;
            }

        }
    }
}
