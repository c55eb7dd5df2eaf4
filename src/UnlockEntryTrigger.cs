/*
 * Controls one feature entry button chosen by m_type. At start it is active only if the player
 * level has reached that feature's unlock level. When OnNewUIOpen names its type, it becomes
 * active and shows its icon after 0.1 seconds with a half-second move.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UnlockEntryTrigger : GameBehaviour
{
    public UnLockViewType m_type;
    public Image icon;

    [ListenEventType(ViewEvent.OnNewUIOpen)]
    void OnNewUIOpen(UnLockViewType type)
    {
        if (m_type == type)
        {
            // Switching the object on here covers entries that Start hid because the level was
            // still below the unlock level.
            gameObject.SetActive(true);

            icon.enabled = false;
            DoAction(() =>
            {
                icon.enabled = true;
                icon.transform.position = Vector3.zero;
                icon.transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
                {

                });
            }, 0.1f);
        }
    }

    protected override void Start()
    {
        base.Start();
        UpdateActive();
    }

    void UpdateActive()
    {
        var stateModel = this.GetModel<StateModel>();
        switch (m_type)
        {
            case UnLockViewType.LotteryView:
                SetActive((int)stateModel.Level >= stateModel.basicData.UnlockSpin);
                break;
            case UnLockViewType.BoostsView:
                SetActive((int)stateModel.Level >= stateModel.basicData.UnlockTimeMechine);
                break;
            case UnLockViewType.RankView:
                SetActive((int)stateModel.Level >= stateModel.basicData.UnlockRank);
                break;
            // Other types leave the object's active state as it was set in the scene.
            default:
                break;
        }
    }

    void SetActive(bool value)
    {
        if (gameObject.activeSelf != value)
        {
            gameObject.SetActive(value);
        }
    }
}
