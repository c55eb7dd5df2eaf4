/*
 * Pools inactive copies of one prefab under this object's transform. Init creates the first copy,
 * Spawn takes a pooled copy or makes a new one, and DeSpawn puts it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolPrefab : GameBehaviour
{
    public GameObject Prefab { get; set; }

    List<GameObject> prefabs = new List<GameObject>();

    public void Init(GameObject prefab)
    {
        Prefab = prefab;
        CreatePrefab();
    }

    public GameObject Spawn(Transform parent)
    {
        GameObject ret;

        // Takes the first pooled copy; an empty pool grows by one.
        if (prefabs.Count > 0)
        {
            ret = prefabs[0];
        }
        else
        {
            ret = CreatePrefab();
        }
        // CreatePrefab also adds to the list, so both branches remove the returned object here.
        prefabs.Remove(ret);

        // Without a parent the object stays under the pool transform; with one, its scale is reset
        // to one after reparenting.
        if (parent)
        {
            ret.transform.SetParent(parent);
            ret.transform.localScale = Vector3.one;
        }

        ret.SetActive(true);
        return ret;
    }

    public void DeSpawn(GameObject obj)
    {
        if (!obj)
            return;

        // Each IDespawnHandler on the object or its children is notified before the object is
        // deactivated.
        var despawnHandlers = obj.GetComponentsInChildren<IDespawnHandler>();
        if (despawnHandlers != null)
        {
            foreach (var despawnHandler in despawnHandlers)
            {
                despawnHandler.OnDespawn();
            }
        }

        obj.SetActive(false);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        prefabs.Add(obj);
    }

    GameObject CreatePrefab()
    {
        var obj = Instantiate(Prefab, transform);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(false);
        prefabs.Add(obj);
        return obj;
    }
}
