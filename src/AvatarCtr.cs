/*
 * Keeps a group of AvatarItem children matched to the avatar currently chosen for one AvatarType.
 * Awake caches the children and the current avatar id, and Start hands the type to each child.
 * When the main window becomes current and the chosen id has changed, an update is queued on
 * TaskQueueManager. That update plays a clip, refreshes every child and then keeps the task
 * running for time seconds.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Object = System.Object;

public class AvatarCtr : GameBehaviour
{
    public AvatarType type;
    public float time;
    public Vector3 effectOffsetPos;
    protected GameObject item;
    protected AvatarItem[] childs;
    protected int m_id;

    protected override void Awake()
    {
        base.Awake();
        childs = GetComponentsInChildren<AvatarItem>();
        m_id = GetModel<AvatarModel>().GetCurrentAvatarID(type);
    }

    protected override void Start()
    {
        base.Start();
        foreach (var item in childs)
        {
            item.SetType(type);
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange)]
    private void OnOpenView(UIWindow window)
    {
        if (window.Type == WindowType.Main)
        {
            var id = GetModel<AvatarModel>().GetCurrentAvatarID(type);
            // Comparing with the cached id means that reopening the main window without a change
            // queues nothing.
            if (m_id != id)
            {
                m_id = id;
                Singleton<TaskQueueManager>.Instance.Enqueue("AcatarCtr", OnItemChange);
            }
        }
    }

    protected virtual async Task OnItemChange()
    {
        AudioManager.PlayClip(AudioManager.Clip.开箱子);
        foreach (var item in childs)
        {
            OnUpdateItem(item);
        }

        // The task completes only after time seconds, so anything that awaits it waits that long
        // after the items have updated.
        await Task.Delay(TimeSpan.FromSeconds(time));
    }

    /// <summary>
    /// Subclasses can override this virtual hook to change how each child is refreshed.
    /// </summary>
    protected virtual void OnUpdateItem(AvatarItem item)
    {
        item.UpdateItem();
    }
}
