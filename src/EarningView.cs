/*
 * Shows current earnings per second as "$ value /sec", with the amount in color1 and the suffix in
 * color2. It refreshes at start and on shelf-slot, technology-level or any buff event.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarningView : GameBehaviour
{
    public Text text;
    public Color color1;
    public Color color2;
    protected override void Start()
    {
        base.Start();
        UpdateView();
    }

    [ListenEventType(GameEvent.OnShelfSlotUpdate)]
    [ListenEventType(TechnologyEvent.OnCurLevelUpdate)]
    [ListenAllEvent(typeof(BuffEvent))]
    void UpdateView()
    {
        double earningPerSecond = this.GetModel<GameModel>().GetCurrentEarningPerSecond();
        string earningValue = Extend.NumberToString(earningPerSecond);
        text.text = Extend.ToHtmlColorStr("$ " + earningValue, color1) + Extend.ToHtmlColorStr(" /sec", color2);
    }
}
