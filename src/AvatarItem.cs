/*
 * Shows, as a child instance, the model of the avatar currently chosen for its type, swapping the
 * model only when the chosen id changes. After creating it, plays a large effect for Floor and
 * Table and a small effect for every other type.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AvatarItem : MonoBehaviour
{
    public int id;
    private GameObject item;
    private int m_id;
    private AvatarType type;

    public void SetType(AvatarType type)
    {
        this.type = type;
        UpdateItem();
    }

    public void UpdateItem()
    {
        var info = this.GetModel<AvatarModel>().GetCurrentAvatarInfo(type);
        var id = info.id;
        // If the id is the same as the one last shown, the current instance is kept and nothing is
        // loaded.
        if (m_id == id) return;
        m_id = id;
        var path = $"Prefabs/Avatar/{info.Model}";
        var prefab = Singleton<ResourcesManager>.Instance.LoadAsset<GameObject>(path);
        if (!prefab) return;
        // The old instance is destroyed only after the new prefab has loaded, so a failed load
        // leaves the previous model on screen.
        if (item)
        {
            Destroy(item);
            item = null;
        }

        item = Instantiate(prefab, transform);
        if (type == AvatarType.Floor || type == AvatarType.Table)
            BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.BigAvatarEffect, item.transform);
        else
            BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.SmaleAvatarEffect,
                item.transform);
    }
}
