/*
 * A reward entry that pairs a RewardType with a double amount. Its meaning depends on the type (a
 * count, a level, gold or diamonds), and saving goes through the Serialize and Deserialize
 * helpers.
 */
using System;
using System.Runtime.Serialization;


/// <summary>
/// 奖励数据
/// </summary>
[Serializable]
public class RewardData : Base, ISerializable
{
    [Serialize("RewardType", false)]
    public RewardType type;
    [Serialize("value", false)]
    public double value;

    public RewardData() : base()
    {

    }

    public RewardData(SerializationInfo info, StreamingContext context) : base()
    {
        this.Deserialize(info);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        this.Serialize(info);
    }
}
