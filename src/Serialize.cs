using System;

/// <summary>
/// Marks a field or property that SerializeManager saves under name; a deprecated one is only
/// read from old saves.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class Serialize : Attribute
{
    public string name;
    public bool deprecated;

    public Serialize(string name = null, bool deprecated = false)
    {
        this.name = name;
        this.deprecated = deprecated;
    }
}
