/*
 * Shows experience as a whole number and as a slider fraction of the current level's exp
 * requirement. On each merge, an exp effect travels from the merged element to head. Only on
 * arrival does the view refresh and play ExpUpEffect, so the numbers change when the effect lands.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExpView : GameBehaviour
{
    public Text text;
    public Slider slider;
    public Transform head;

    StateModel stateModel;
    protected override void Awake()
    {
        base.Awake();
        stateModel = this.GetModel<StateModel>();
        UpdateView();
    }

    [ListenEventType(ViewEvent.OnMerge)]
    void OnValueUpdate(ElementItemView element)
    {
        //合成的时候展示特效
        GameObject effect = BaseScriptConfig<EffectConfig>.Instance.ExpEffect(head);
        effect.transform.position = element.transform.position;
        effect.transform.DOLocalMove(Vector3.zero, 1).OnComplete(() =>
        {
            effect.GetComponent<EffectController>().DeSpawn();
            UpdateView();
            BaseScriptConfig<EffectConfig>.Instance.ExpUpEffect(head);
        });
    }

    void UpdateView()
    {
        if (text)
        {
            text.text = ((long)stateModel.Exp).ToString();
        }
        if (slider)
        {
            // Example: exp 50 against a level requirement of 200 sets the slider to 0.25.
            slider.value = (float)(stateModel.Exp.Value / this.GetConfig<GameConfig.LevelValue>((int)stateModel.Level).exp);
        }
    }
}
