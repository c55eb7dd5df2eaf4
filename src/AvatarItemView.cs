/*
 * Displays the prefab for the avatar currently chosen for its type. It builds the prefab at Start,
 * and rebuilds it when the main window becomes current and the chosen id has changed.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class AvatarItemView : GameBehaviour
{
    public AvatarType type;
    private GameObject item;
    private int m_id;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        UpdateItem();
    }

    [ListenEventType(UIEvent.OnCurrentUIChange)]
    private void OnOpenView(UIWindow window)
    {
        if (window.Type == WindowType.Main)
        {
            UpdateItem();
        }
    }

    private void UpdateItem()
    {
        var id = GetModel<AvatarModel>().GetCurrentAvatarID(type);
        // Example: type Floor with id 12 loads Prefabs/Avatar/Floor/12. An unchanged id skips
        // loading altogether.
        if (m_id != id)
        {
            m_id = id;
            var path = $"Prefabs/Avatar/{type.ToString()}/{m_id}";
            var prefab = LoadAsset(path);
            // If loading fails, the previous instance stays on screen.
            if (!prefab) return;
            if (item)
            {
                Destroy(item);
                item = null;
            }

            item = Instantiate(LoadAsset(path), transform);
        }
    }
}
