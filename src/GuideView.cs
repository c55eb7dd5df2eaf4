/*
 * Hosts the guide UI. On Awake it registers itself as Instance, initializes the GuideTriggers
 * under guideItems, and hides the input mask and focus highlight. currentGuide holds the active
 * step, and IsGuiding reports whether one exists. SetTalk opens a dialog whose text appears half a
 * second later with a typewriter effect; a click first finishes the typing, then closes the dialog
 * and runs the callback. ShowMaskAnim shrinks a highlight from ten times its size onto a target.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class GuideView : UIBehaviour, IDropable
{
    public static GuideItem currentGuide;
    public static GuideView Instance;
    public Canvas canvas;
    public RectTransform maskItem;

    public Image clickFinger;
    public Image dragFinger;

    public GameObject guideItems;
    public GameObject mask;
    public GameObject blackBg;

    public Text talkText;
    public TypewritingEffect typewriting;
    public GameObject talkObj;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        // This overload skips inactive children, so a trigger inactive at this moment never
        // receives its GuideView.
        var triggers = guideItems.GetComponentsInChildren<GuideTrigger>();
        foreach (var trigger in triggers)
        {
            trigger.Init(this);
        }

        mask.gameObject.SetActive(false);
        maskItem.gameObject.SetActive(false);
    }

    public static bool IsGuiding => currentGuide != null;

    private bool waitTalk;
    Action talk_callBack;

    public void SetTalk(string text, Action callBack)
    {
        talkObj.gameObject.SetActive(true);
        // The text is emptied first so the previous talk isn't visible during the half-second
        // delay.
        talkText.text = string.Empty;
        waitTalk = true;
        talk_callBack = callBack;
        DoAction(() =>
        {
            talkText.text = text;
            typewriting.StartWriting();
            waitTalk = false;
        },0.5f);
    }


    public void OnClickTalkMask()
    {
        // Clicks during the delay are ignored, so the dialog can't be dismissed before its text
        // appears.
        if (waitTalk)
        {
            return;
        }

        if (typewriting.isShowing)
        {
            typewriting.StopWriting();
        }
        else
        {
            talkObj.gameObject.SetActive(false);
            talk_callBack?.Invoke();
        }
    }

    public void ShowMaskAnim(RectTransform target)
    {
        maskItem.gameObject.SetActive(true);
        maskItem.sizeDelta = target.sizeDelta;
        maskItem.position = target.position;
        maskItem.localScale = Vector3.one * 10;
        maskItem.DOScale(Vector3.one, 0.5f);
    }

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        return false;
    }
}
