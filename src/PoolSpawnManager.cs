using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One PoolPrefab per prefab under a root that survives scene loads; remembers which pool each
/// spawned object came from.
/// </summary>
public class PoolSpawnManager : Singleton<PoolSpawnManager>
{
    Dictionary<GameObject, PoolPrefab> pools = new Dictionary<GameObject, PoolPrefab>();
    Dictionary<GameObject, PoolPrefab> spawned = new Dictionary<GameObject, PoolPrefab>();
    GameObject root;

    public GameObject Spawn(GameObject prefab, Transform parent)
    {
        PoolPrefab pool;
        if (!pools.TryGetValue(prefab, out pool) || !pool)
        {
            if (!root)
            {
                root = new GameObject("PoolSpawnManager");
                Object.DontDestroyOnLoad(root);
            }

            var poolObject = new GameObject(prefab.name);
            poolObject.transform.SetParent(root.transform);
            pool = poolObject.AddComponent<PoolPrefab>();
            pool.Init(prefab);
            pools[prefab] = pool;
        }

        var ret = pool.Spawn(parent);
        spawned[ret] = pool;
        return ret;
    }

    /// <summary>
    /// Returns the object to its pool; one that no pool spawned is destroyed.
    /// </summary>
    public void DeSpawn(GameObject obj)
    {
        PoolPrefab pool;
        if (obj && spawned.TryGetValue(obj, out pool) && pool)
        {
            pool.DeSpawn(obj);
        }
        else if (obj)
        {
            Object.Destroy(obj);
        }
    }
}
