/*
 * Holds effect prefabs, both as named fields and in an enum-keyed map, and spawns them through
 * PoolSpawnManager. The named wrappers and the enum overload all end in PlayEffect(GameObject,
 * Transform), which spawns the prefab under the parent and starts its EffectController if it has
 * one. DeSpawn hands an object back to the same pool manager.
 */
using System;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

/// <summary>
/// Effect prefabs and helpers that spawn them from the pool.
/// </summary>
public class EffectConfig : BaseScriptConfig<EffectConfig>
{
    /// <summary>
    /// Maps each EffectAsset to its prefab. An enum value with no entry here makes the enum
    /// overload of PlayEffect return null.
    /// </summary>
    public EffectAssetDic effectAssets;

    public GameObject boxBorn;  //出箱子的特效


    public GameObject merge;    //合成用的特效


    public GameObject expPar;    //升级用的特效

    public GameObject expUp;    //升级图标

    public GameObject putOn;  //上架的时候项上的特效

    public GameObject dragElement;


    public GameObject click;

    public GameObject drag;


    public GameObject Lottery;  //箱子掉东西时候的东西

    [Serializable]
    public class EffectAssetDic : SerializableDictionaryBase<EffectAsset, GameObject> { }

    /// <summary>
    /// These values act only as keys into effectAssets, so a new value needs a matching prefab
    /// entry.
    /// </summary>
    public enum EffectAsset
    {
        PointClick,
        RewardIcon,
        Boots,
        DeleteElement,
        Coins,
        SigninEffect,
        CustomerTime,
        BigAvatarEffect,
        SmaleAvatarEffect,
    }


    public GameObject DragElementEffect(Transform parent)
    {
        return PlayEffect(dragElement, parent);
    }

    public GameObject BoxBornEffect(Transform parent)
    {
        return PlayEffect(boxBorn, parent);
    }

    public GameObject MergeEffect(Transform parent)
    {
        return PlayEffect(merge, parent);
    }

    public GameObject ExpEffect(Transform parent)
    {
        return PlayEffect(expPar, parent);
    }

    public GameObject ExpUpEffect(Transform parent)
    {
        return PlayEffect(expUp, parent);
    }

    public GameObject PutOnEffect(Transform parent)
    {
        return PlayEffect(putOn, parent);
    }


    //播放特效
    public GameObject PlayEffect(EffectAsset type, Transform parent = null)
    {
        // Only keys present in the map are played. Any other key gives null, so callers must check
        // the result.
        if (effectAssets.ContainsKey(type))
        {
            return PlayEffect(effectAssets[type], parent);
        }
        return null;
    }


    /// <summary>
    /// Returns null for a missing prefab. With a parent the effect is centred on it. Without one it
    /// keeps the pooled object's position.
    /// </summary>
    public GameObject PlayEffect(GameObject obj, Transform parent = null)
    {
        // This check runs before Spawn, so an unset prefab field returns null without touching the
        // pool.
        if (!obj)
        {
            return null;
        }
        GameObject go = PoolSpawnManager.Instance.Spawn(obj, parent);
        if (parent)
        {
            go.transform.localPosition = Vector3.zero;
        }
        // EffectController is optional. Without it the spawned object is returned without Play
        // being called.
        var effect = go.GetComponent<EffectController>();
        if (effect)
        {
            effect.Play();
        }
        return go;
    }

    public void DeSpawn(GameObject obj)
    {
        // Uses the same PoolSpawnManager that PlayEffect spawned from.
        PoolSpawnManager.Instance.DeSpawn(obj);
    }
}
