/*
 * Shows one buff type's multiplier and the longest remaining time among its buffs. UpdateView runs
 * at start and on buff, VIP and technology-level events. It hides the whole object unless the
 * value exceeds 1, then takes the largest timer and restarts a one-second countdown. The countdown
 * decrements a local copy rather than rereading the model each second.
 */
using System.Linq;
using Dorrimex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BuffIconView : GameBehaviour
{
    public BuffModel.BuffType type;

    public Text timerText;
    public Text valueText;
    public Image icon;

    private float timer;

    protected override void Start()
    {
        base.Start();

        UpdateView();
    }

    [ListenEventType(GameStateEvent.OnVipChange)]
    [ListenEventType(BuffEvent.OnAddBuff)]
    [ListenEventType(BuffEvent.OnBuffUpdate)]
    [ListenEventType(BuffEvent.OnRemoveBuff)]
    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    private void UpdateView()
    {
        var model = GetModel<BuffModel>();
        var value = model.GetValueByType(type);

        if (value > 1)
        {
            if (valueText) valueText.text = value.RateToString();

            if (type== BuffModel.BuffType.EarningsMultiplied)
            {
                SpriteConfig.Instance.SetEarningsBuffSprite(icon,value);
            }


            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        var buffs = model.GetBuffsByType(type);
        // -1 means no buff, which makes UpdateTime hide the timer and stop repeating.
        timer = -1;
        if (buffs.Count > 0)
        {
            timer = buffs.Max(a => a.timer);
        }

        // Cancelling first stops repeated events from stacking several countdowns that would each
        // decrement timer.
        CancelInvoke();
        InvokeRepeating(nameof(UpdateTime), 0, 1);
    }

    private void UpdateTime()
    {
        if (timer < 0)
        {
            timerText.transform.parent.gameObject.SetActive(false);
            CancelInvoke();
        }
        else
        {
            timerText.transform.parent.gameObject.SetActive(true);
            timerText.text = Dorrimex.Util.TimeUtil.ToTimeString(timer);
            // For example, 1 is shown and becomes 0, 0 is shown and becomes -1, and the next tick
            // hides the timer.
            timer--;
        }
    }
}
