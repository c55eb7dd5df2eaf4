/*
 * Ends the GuideItem on the same object when a configured event fires. It registers for that event
 * on enable and removes every listener it added on disable.
 */
using Dorrimex.Event;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventEndGuideTrigger : GameBehaviour
{
    public EventItem endTrigger;

    // The step's object is shown when its GuideItem step starts, and hidden when it ends.
    protected override void OnEnable()
    {
        base.OnEnable();
        OnPlay();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<EventManager>.Instance.GetDispatcher(endTrigger.Type).RemoveAllListener(this);
    }

    void OnPlay()
    {
        // The handler is registered by name, so renaming OnTrigger stops the step from ever ending
        // this way.
        Singleton<EventManager>.Instance.GetDispatcher(endTrigger.Type).AddListener(endTrigger.Value, this, "OnTrigger");
    }

    void OnTrigger()
    {
        // Unregisters before stopping, so a repeat of the event cannot advance the guide twice.
        Singleton<EventManager>.Instance.GetDispatcher(endTrigger.Type).RemoveAllListener(this);

        GuideItem item = GetComponent<GuideItem>();
        if (item)
        {
            item.Stop();
        }
    }
}
