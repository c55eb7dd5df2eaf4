/*
 * A guide step that shows a drag gesture. When played, it resolves its start and end targets and
 * places the drag mask, and the drop mask if one is set, over them. It then adds the drag mask to
 * GuideMask and runs a one-second finger animation from start to end. StopAnim sets a flag, so a
 * lookup still being awaited sets nothing up afterwards; it also removes the mask and stops the
 * animator.
 */
using Dorrimex.UI;
using Dorrimex.Util;
using UnityEngine;

public class DragGuideItemView : GuideItem
{
    public RectTransform dragMask;
    public RectTransform dropMask;
    public Transform start;
    public Transform end;
    public Identity startID;
    public Identity endID;
    private DragFingerAnimator fingerAnimator;
    private bool stopped;

    public override void PlayAnim()
    {
        base.PlayAnim();
        stopped = false;

        DoAnim();
    }

    async void DoAnim()
    {
        // Targets set in the Inspector take priority; identities are looked up only when a target
        // is missing.
        if (!start)
        {
            var dragGo = await Singleton<IdentityManager>.Instance.Get(startID);
            // The result is stored in the field, so a later PlayAnim reuses this target without
            // another lookup.
            start = dragGo.transform;
        }
        if (!end)
        {
            var dropGo = await Singleton<IdentityManager>.Instance.Get(endID);
            end = dropGo.transform;
        }
        // StopAnim may have run while a target was awaited.
        if (stopped)
            return;

        dragMask.position = start.position;
        if (dropMask)
            dropMask.position = end.position;
        GuideMask.Instance.AddMask(dragMask);

        // The same animator component is reused on every play.
        fingerAnimator = gameObject.GetOrAddComponent<DragFingerAnimator>();
        fingerAnimator.start = start;
        fingerAnimator.end = end;
        fingerAnimator.fingerImage = guideView.dragFinger;
        // One-second drag animation.
        fingerAnimator.duration = 1;
        fingerAnimator.Play();
    }

    public override void StopAnim()
    {
        base.StopAnim();
        stopped = true;
        GuideMask.Instance.RemoveMask(dragMask);
        if (fingerAnimator != null)
        {
            fingerAnimator.Stop();
        }
    }
}
