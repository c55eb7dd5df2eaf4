/*
 * Every 5 seconds, restarts the button tween, but skips it while a speed-multiplied buff is active
 * or a guide is running.
 */
using DG.Tweening;
using UnityEngine;

public class IncomeBtn : MonoBehaviour
{
    public DOTweenAnimation tweenAnimation;

    void Start()
    {
        InvokeRepeating("DoAnim", 5f, 5f);
    }

    void DoAnim()
    {
        if (!this.GetModel<BuffModel>().HasBuff(BuffModel.BuffType.SpeedMultiplied) && !GuideView.IsGuiding)
            tweenAnimation?.DORestart();
    }
}
