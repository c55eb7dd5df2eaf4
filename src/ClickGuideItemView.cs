/*
 * Runs a tutorial step that highlights one target object. Playing the step fetches the target by
 * identity, sizes this overlay to cover it, moves the overlay onto it, shows the mask and slides
 * the click finger there. Clicking the overlay ends the step and forwards the click to whatever
 * handler sits beneath its centre.
 */
using Dorrimex.UI;
using Dorrimex.Util;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickGuideItemView : GuideItem, IPointerClickHandler
{
    public Identity targetIdentity;
    private Transform target;
    /// <summary>
    /// Set by StopAnim and cleared by PlayAnim, so a target that arrives after the step was stopped
    /// is ignored.
    /// </summary>
    private bool stopped;

    public override void PlayAnim()
    {
        stopped = false;
        DoAnim();

    }

    /// <summary>
    /// async void: PlayAnim returns before the target is fetched, and the base black background
    /// only appears once the fetch completes.
    /// </summary>
    async void DoAnim()
    {
        var go = await Singleton<IdentityManager>.Instance.Get(targetIdentity);
        // StopAnim may have run while the target was awaited.
        if (stopped)
            return;
        base.PlayAnim();

        target = go.GetComponent<Transform>();

        if (target is RectTransform)
        {
            var trans = target as RectTransform;
            // Squares the overlay at twice the target's larger side. For example, a target of 100
            // by 60 gives an overlay of 200 by 200.
            float size = Mathf.Max(trans.sizeDelta.x, trans.sizeDelta.y);

            (transform as RectTransform).sizeDelta = new Vector2(size, size) * 2;
        }

        transform.position = target.position;
        guideView.ShowMaskAnim(transform as RectTransform);
        guideView.clickFinger.gameObject.SetActive(true);
        guideView.clickFinger.transform.DOMove(target.position, .5f);
    }

    public override void StopAnim()
    {
        base.StopAnim();
        stopped = true;
        guideView.clickFinger.gameObject.SetActive(false);
        guideView.maskItem.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        System.Collections.Generic.List<RaycastResult> raycastResults = new System.Collections.Generic.List<RaycastResult>();

        eventData.position = eventData.pressEventCamera.WorldToScreenPoint(transform.position);
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, raycastResults);

        for (int i = 0; i < raycastResults.Count; i++)
        {
            var go = raycastResults[i].gameObject;

            if (go == gameObject)
                continue;

            var handler = go.GetComponent<IPointerClickHandler>();
            if (handler != null)
            {
                // Stop runs first, so EndAction and the trigger's Next happen before the
                // underlying object receives the click.
                Stop();
                handler.OnPointerClick(eventData);
                break;
            }
        }
    }
}
