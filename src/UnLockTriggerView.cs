/*
 * On a level update, picks the feature that unlocks at exactly this level (lottery, boosts or
 * rank). It shows that feature's icon and text animation if the main window is current; otherwise
 * the pending type waits for the next window change. Three seconds later it dispatches OnNewUIOpen
 * with the type and clears it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//动画展示进度条解锁功能
public class UnLockTriggerView : View
{
    public Image iconImage;
    public Image textImage; 
    public Transform startPos;
    public GameObject animtor;

    public Sprite[] iconSprites;
    public Sprite[] textSprites;

    UnLockViewType type;

    [ListenEventType(UIEvent.OnCurrentUIChange, -100)]
    void OnOpenView()
    {
        ShowAnim();
    }

    [ListenEventType(GameStateEvent.OnLevelUpdate,-10)]
    void OnLevelUpdate()
    {
        type = UnLockViewType.None;

        StateModel stateModel = this.GetModel<StateModel>();
        // The checks run in order, so if two unlock levels are equal, only the first match is
        // shown.
        if ((int)stateModel.Level == stateModel.basicData.UnlockSpin)
        {
            type = UnLockViewType.LotteryView;
        }
        else if ((int)stateModel.Level == stateModel.basicData.UnlockTimeMechine)
        {
            type = UnLockViewType.BoostsView;
        }
        else if ((int)stateModel.Level == stateModel.basicData.UnlockRank)
        {
            type = UnLockViewType.RankView;
        }
        ShowAnim();
    }

    void ShowAnim()
    {
        // Type value 1 uses sprite index 0 in both sprite arrays.
        int index = (int)type - 1;
        if (UIManager.CurrentWindowType == WindowType.Main && type != UnLockViewType.None && index < iconSprites.Length)
        {
            gameObject.SetActive(true);
            iconImage.sprite = iconSprites[index];
            textImage.sprite = textSprites[index];
            animtor.SetActive(true);

            DoAction(() =>
            {
                this.Dispatch(ViewEvent.OnNewUIOpen, type);
                type = UnLockViewType.None;
                animtor.SetActive(false);
            }, 3);
        }

    }
}
