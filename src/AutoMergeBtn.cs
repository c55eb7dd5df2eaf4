/*
 * Drives a button that either triggers auto-merge or opens a window offering it, and shows the
 * remaining time of an active auto-merge buff. While enabled it refreshes the timer label every
 * second and, every five seconds, restarts an attention tween if no such buff is running and no
 * guide is shown. Disabling cancels both repeats. During a guide a click always dispatches the
 * auto-merge input so the guide can proceed.
 */
using Dorrimex.Util;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class AutoMergeBtn : UIBehaviour
{
    public GameObject timeObj;
    public Text timerText;
    public DOTweenAnimation tweenAnimation;

    BuffModel buffModel;

    protected override void Awake()
    {
        base.Awake();
        buffModel = GetModel<BuffModel>();
        Button btn = GetComponent<Button>();
        if (btn)
        {
            btn.onClick.AddListener(OnClick);
        }

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // A zero delay makes the first refresh run at once, so the label is correct as soon as the
        // button appears.
        InvokeRepeating(nameof(UpdateView), 0, 1);
        InvokeRepeating(nameof(DoAnim),5,5);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // With no arguments, CancelInvoke stops both repeating calls started in OnEnable.
        CancelInvoke();
    }

    private void OnClick()
    {
        if (GuideView.IsGuiding)
        {
            Dispatch(InputEvent.AutoMerge);
            return;
        }

        // Outside guides, either VIP state or an active AutoMerge buff lets the click act
        // directly; otherwise the AutoMerge window opens instead.
        if (GetModel<StateModel>().Vip.Value||buffModel.HasBuff(BuffModel.BuffType.AutoMerge))
        {
            Dispatch(InputEvent.AutoMerge);
        }
        else
        {
            UIManager.Instance.ShowView(WindowType.AutoMerge);
        }
    }

    void UpdateView()
    {
        BuffModel buffModel = GetModel<BuffModel>();
        var buffs = buffModel.GetBuffsByType(BuffModel.BuffType.AutoMerge);
        if (buffs.Count > 0)
        {
            timeObj.SetActive(true);
            // Only the first buff of this type is shown, even if several exist.
            var time = buffs[0].timer;
            timerText.text = TimeUtil.ToTimeString(time);
        }
        else
        {
            timeObj.SetActive(false);
        }
    }

    void DoAnim()
    {
        if (!GetModel<BuffModel>().HasBuff(BuffModel.BuffType.AutoMerge) && !GuideView.IsGuiding)
        {
            tweenAnimation?.DORestart();
        }
    }
}
