/*
 * Plays the box animation while RewardModel still holds level diamonds and stops it when none
 * remain; this is checked on enable and on level-reward events. Getting a level reward also sets a
 * flag, and the next switch to the main window plays a box flight from start to end.
 */
using DG.Tweening;
using System;
using UnityEngine;
public class LevelRewardBoxView : UIBehaviour
{
    public Transform start;
    public Transform end;
    public Animation anim;
    public Transform box;

    protected override void OnEnable()
    {
        base.OnEnable();

        OnOpenLevelReward();
    }

    [ListenEventType(RewardEvent.OnOpenLevelReward)]
    void OnOpenLevelReward()
    {
        var model = this.GetModel<RewardModel>();
        if (model.levelDiamonds.Count > 0)
        {
            anim.Play();
        }
        else
        {
            anim.Stop();
        }
    }

    bool hasPendingAnim;
    [ListenEventType(GameStateEvent.OnGetLevelReward, -10)]
    void OnGetLevelReward()
    {
        var model = this.GetModel<RewardModel>();
        if (model.levelDiamonds.Count > 0)
        {
            anim.Play();
            hasPendingAnim = true;
        }
        else
        {
            anim.Stop();
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, -10)]
    void OnOpenView(UIWindow window)
    {
        // The flag makes the flight play once per reward, and only when the main window is
        // current.
        if (window.Type == WindowType.Main && hasPendingAnim)
        {
            hasPendingAnim = false;

            box.position = start.position;
            // Sequence: show the box, scale to 2x over 0.25 s, back to 1x over 0.25 s, move to end
            // over 1 s, then hide it, for 1.5 s in all.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() => { box.gameObject.SetActive(true); });
            sequence.Append(box.DOScale(Vector3.one * 2, 0.25f));
            sequence.Append(box.DOScale(Vector3.one, 0.25f));
            sequence.Append(box.DOMove(end.position,1));
            sequence.AppendCallback(() => { box.gameObject.SetActive(false); });
        }
    }
}
