/*
 * Shows the technology earnings rate plus one, so a stored rate of 0.5 is passed to RateToString
 * as 1.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarningsRateView : GameBehaviour
{
    public Text text;

    protected override void Start()
    {
        base.Start();
        OnValueUpdate();
    }

    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    void OnValueUpdate()
    {
        float value = this.GetModel<TechnologyModel>().GetCurEarningsRate() + 1;
        text.text = Extend.RateToString(value);
    }
}
