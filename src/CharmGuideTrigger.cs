/*
 * Plays this guide on the first QuickBuyGuideEvent that arrives while no other guide is active,
 * then stops listening.
 */
using UnityEngine;

public class CharmGuideTrigger : GuideTrigger
{
    [ListenEventType("QuickBuyGuideEvent")]
    bool QuickBuy()
    {
        if (GuideView.currentGuide)
        {
            return false;
        }

        eventListener.DeRegister();
        return Play();
    }
}
