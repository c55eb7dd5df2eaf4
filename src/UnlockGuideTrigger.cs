/*
 * Plays this guide the first time a view of its configured UnLockViewType opens while no other
 * guide is active, then stops listening for further open events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockGuideTrigger : GuideTrigger
{
    public UnLockViewType type;

    [ListenEventType(ViewEvent.OnNewUIOpen)]
    private void OnNewUIOpen(UnLockViewType type)
    {
        if (GuideView.currentGuide)
        {
            return;
        }

        if (type != this.type)
        {
            return;
        }

        eventListener.DeRegister();
        Play();
    }
}
