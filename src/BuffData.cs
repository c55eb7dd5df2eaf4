/*
 * Serializable record of one active buff, holding its config id and remaining seconds. Vo looks up
 * the buff's config by id on every access.
 */
using System.Runtime.Serialization;

[System.Serializable]
public class BuffData :Base, ISerializable
{
    [Serialize(nameof(id))]
    public int id;

    [Serialize(nameof(timer))]
    public float timer;

    public BuffData() { }

    public BuffData(SerializationInfo info, StreamingContext context)
    {
        Extend.Deserialize(this, info);
    }

    public GameConfig.BuffVaule Vo
    {
        get
        {
            return this.GetConfig<GameConfig.BuffVaule>(id);
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Extend.Serialize(this, info);
    }
}
