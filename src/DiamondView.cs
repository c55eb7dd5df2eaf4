/*
 * Keeps a diamond label in step with StateModel and plays a collect animation after a diamond
 * reward. ConfirmReward only sets a flag. The next switch to the main window clears that flag and
 * queues PlayAnim on TaskQueueManager under the CollectCoinsAnimtor key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

public class DiamondView : GameBehaviour
{
    public Text text;
    public CollectCoinsAnimtor collectCoinsAnimtor;


    StateModel stateModel;
    DG.Tweening.DOTweenAnimation tween;
    protected override void Awake()
    {
        base.Awake();
        stateModel = this.GetModel<StateModel>();

        OnValueUpdate();
        // The tween is fetched after the first OnValueUpdate, so that first call skips the restart
        // because tween is still null.
        tween = text.GetComponent<DG.Tweening.DOTweenAnimation>();
    }
    bool hasPendingAnim;

    [ListenEventType(GameStateEvent.OnDiamondUpdate)]
    void OnValueUpdate()
    {
        text.text = stateModel.Diamond.ToString();
        if (tween)
        {
            tween.DORestart();
        }
    }

    [ListenEventType(InputEvent.ConfirmReward)]
    void OnConfirmReward(RewardData reward)
    {
        if (reward.type == RewardType.Dimond)
        {
            hasPendingAnim = true;
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, -200)]
    void OnOpenView(UIWindow window)
    {
        if (collectCoinsAnimtor && window.Type == WindowType.Main && hasPendingAnim)
        {
            hasPendingAnim = false;

            TaskQueueManager.Instance.Enqueue("CollectCoinsAnimtor", PlayAnim);
        }
    }

    async Task PlayAnim()
    {
        collectCoinsAnimtor.gameObject.SetActive(true);
        AudioManager.PlayClip(AudioManager.Clip.获得钻石);
        // The queued task stays unfinished for 1200 ms after the animator is switched on.
        await Task.Delay(1200);
    }
}
