/*
 * Works like DiamondView for gold. The label tracks current money and restarts its tween on each
 * update. A confirmed gold reward sets a flag, and the next switch to the main window turns that
 * flag into a queued coin collect animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using DG.Tweening;
public class MoneyView : GameBehaviour
{
    public Text text;
    public CollectCoinsAnimtor collectCoinsAnimtor;

    StateModel stateModel;

    DG.Tweening.DOTweenAnimation tween;
    protected override void Awake()
    {
        base.Awake();
        stateModel = this.GetModel<StateModel>();

        OnMoneyUpdate();
        tween = text.GetComponent<DG.Tweening.DOTweenAnimation>();
    }

    [ListenEventType(GameStateEvent.OnMoneyUpdate)]
    void OnMoneyUpdate()
    {
        text.text = Extend.NumberToString(stateModel.CurrentMoney.Value);
        if (tween)
        {
            tween.DORestart();
        }
    }

    bool hasPendingAnim;
    [ListenEventType(InputEvent.ConfirmReward)]
    void OnConfirmReward(RewardData reward)
    {
        // Unlike in DiamondView, the flag is set only when an animator is assigned.
        if (reward.type == RewardType.Glod && collectCoinsAnimtor)
        {
            hasPendingAnim = true;
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, -199)]
    void OnOpenView(UIWindow window)
    {
        if (collectCoinsAnimtor && window.Type == WindowType.Main && hasPendingAnim)
        {
            hasPendingAnim = false;

            // Uses the same CollectCoinsAnimtor key as DiamondView, so both collect animations go
            // through TaskQueueManager under one key.
            TaskQueueManager.Instance.Enqueue("CollectCoinsAnimtor", PlayAnim);
        }
    }

    async Task PlayAnim()
    {
        collectCoinsAnimtor.gameObject.SetActive(true);
        AudioManager.PlayClip(AudioManager.Clip.获得金币);
        await Task.Delay(1200);
    }
}
