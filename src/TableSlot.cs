/*
 * One table place saved with a position and an element id. The element property looks the element
 * up in GameModel on each read. Writing it stores the new id, or Guid.Empty for null, and raises
 * OnElementChange only when the looked-up element actually differs.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class TableSlot : Base, ISerializable
{
    public TableSlot() : base()
    {

    }

    public TableSlot(SerializationInfo info, StreamingContext context) : base()
    {
        this.Deserialize(info);
    }

    [Serialize("pos", false)]
    public int pos { get; set; }

    [Serialize("elementId", false)]
    public Guid elementId { get; set; } = Guid.Empty;

    public event Action OnElementChange;

    public Element element
    {
        set
        {
            // Comparing with the resolved element means assigning the same element again neither
            // rewrites the id nor raises the event.
            if (value != element)
            {
                if (value == null)
                {
                    elementId = Guid.Empty;
                }
                else
                {
                    elementId = value.guid;
                }
                if (OnElementChange != null)
                {
                    OnElementChange();
                }
            }
        }
        get
        {
            return GetModel<GameModel>().GetElementOnTable(elementId);
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        this.Serialize(info);
    }
}
