/*
 * Loads Config assets from Resources under Configs/, named after each type, and caches them by
 * type. Init preloads every Config subclass found by GameManager.GetSubTypes.
 */
using System;
using System.Collections.Generic;
using GameConfig;
using UnityEngine;

public class ConfigManager : Singleton<ConfigManager>
{
    Dictionary<Type, Config> configs;
    public override void Init()
    {
        base.Init();
        configs = new Dictionary<Type, Config>();
        var configTypes = GameManager.GetSubTypes<Config>();
        foreach (var configType in configTypes)
        {
            GetConfig(configType);
        }
    }

    public T GetConfig<T>() where T : Config
    {
        var type = typeof(T);
        return GetConfig(type) as T;
    }

    private Config GetConfig(Type type)
    {
        if (!configs.ContainsKey(type))
        {
            var config = ResourcesManager.Instance.LoadAsset<Config>($"Configs/{type.Name}");

            // A missing asset is not cached, so each later request tries the load again and gets
            // null.
            if (config == null)
                return null;

            configs.Add(type, config);
            config.Init();
        }
        return configs[type];
    }

    /// <summary>
    /// Looks for a cached key whose name is T's name plus Cfg, e.g. T named Item matches ItemCfg,
    /// then asks that config for the entry. Only configs already loaded are searched.
    /// </summary>
    public T GetConfig<T>(int id) where T : class, IConfig
    {
        var type = typeof(T);

        foreach (var key in configs.Keys)
        {
            if (key.Name == type.Name + "Cfg")
            {
                return GetConfig(key).GetItemById(id) as T;
            }
        }

        return null;
    }
}
