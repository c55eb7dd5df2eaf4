/*
 * Shows progress toward the next box from the state model's BoxTimer and lets customer clicks
 * shorten that timer. Each frame the slider is filled with the elapsed fraction of the box
 * spacing. A full-table flag is refreshed on Awake and whenever elements or slots are added,
 * merged or deleted. An AddBoxSpeed input either replays the feedback when the table is full and
 * the bar complete, or flies an effect from the customer to the slider and subtracts time when it
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BoxTimeSlider : GameBehaviour
{
    public Slider slider;
    public Image fullImage;
    public DOTweenAnimation do_animation;
    public EffectController m_effect;
    private StateModel stateModel;
    private bool isfull;

    protected override void Awake()
    {
        base.Awake();
        stateModel = GetModel<StateModel>();
        UpdateFullState();
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping at zero keeps the fill within 0..1 even if BoxTimer goes negative; for example,
        // timer 3 with spacing 10 gives 0.7.
        float timeLeft = Mathf.Max(0,stateModel.BoxTimer);
        slider.value = 1 - timeLeft / stateModel.basicData.GetBoxSpacng;
    }

    [ListenEventType(GameEvent.OnDeleteElement)]
    [ListenEventType(GameEvent.OnElementMerged)]
    [ListenEventType(GameEvent.OnAddElement)]
    [ListenEventType(GameEvent.OnAddTableSlot)]
    private void UpdateFullState()
    {
        // The table counts as full when no empty slot can be found.
        isfull = GetModel<GameModel>().FindEmptyTableSlot() == null;
        fullImage.gameObject.SetActive(isfull);
    }


    [ListenEventType(InputEvent.AddBoxSpeed)]
    private void AddBoxSpeed(CustomerActor actor)
    {
        // In this case the click only plays feedback and leaves BoxTimer unchanged.
        if (isfull && slider.value == 1)
        {
            PlayAnim();
        }
        else
        {
            var effect = BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.CustomerTime, transform);
            effect.transform.position = actor.transform.position + Vector3.up;

            effect.transform.DOMove(transform.position, 1).SetEase(Ease.InQuint).onComplete = () =>
            {
                float addtime;
                
                // During a guide a click removes 35% of the spacing (3.5 for a spacing of 10)
                // instead of 1.
                addtime = GetModel<GuideModel>().IsGuiding ? stateModel.basicData.GetBoxSpacng*0.35f : 1;

                stateModel.BoxTimer -= addtime;
                DeSpawn(effect);
                PlayAnim();
                AudioManager.PlayClip(AudioManager.Clip.点击客人);
            };
        }
    }

    void PlayAnim()
    {
        do_animation.DORestart();
        m_effect.Play();
    }
}
