using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A data table asset. ConfigManager loads each subclass from "Configs/{TypeName}" and calls Init
/// once after loading.
/// </summary>
public class Config : ScriptableObject
{
    public virtual void Init()
    {
    }

    /// <summary>
    /// Returns the row with this id, or null when the table has none.
    /// </summary>
    public virtual object GetItemById(int id)
    {
        return null;
    }
}

/// <summary>
/// A table of rows of type T, looked up by their id.
/// </summary>
public class Config<T> : Config where T : class, GameConfig.IConfig
{
    public List<T> configs = new List<T>();

    Dictionary<int, T> items = new Dictionary<int, T>();

    /// <summary>
    /// Indexes the rows by id; a repeated id keeps the last row.
    /// </summary>
    public override void Init()
    {
        base.Init();
        items = new Dictionary<int, T>();
        foreach (var item in configs)
        {
            items[item.id] = item;
        }
    }

    public override object GetItemById(int id)
    {
        T item;
        if (items.TryGetValue(id, out item))
        {
            return item;
        }
        return null;
    }
}
