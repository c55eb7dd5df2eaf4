/*
 * Queues distinct buff-type rewards and plays a banner for each once the main window is current.
 * Reward handling adds Technology, SpeedBuff and Box types to a list without duplicates. Switching
 * to the main window starts a coroutine unless one is already running. That coroutine shows each
 * queued type for three seconds with a short gap, then clears its handle so a later switch can
 * start it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffAnimView : UIBehaviour
{
    public GameObject animator;

    public Image sprite1;
    public Image sprite2;
    public Sprite[] sprites1;
    public Sprite[] sprites2;

    List<RewardType> rewardList =new List<RewardType>();
    Coroutine coroutine;

    [ListenEventType(RewardEvent.OnHandleReward)]
    void OnGetReward(RewardData reward)
    {
        if (reward.type == RewardType.Technology || reward.type == RewardType.SpeedBuff||reward.type==RewardType.Box)
        {
            // A type already waiting is not queued twice, so repeated rewards of one kind produce
            // a single banner.
            if (!rewardList.Contains(reward.type))
            {
                rewardList.Add(reward.type);
            }
        }
    }

    [ListenEventType(UIEvent.OnCurrentUIChange, -101)]
    public void ShowAnim(UIWindow window)
    {
        if (window.Type == WindowType.Main && rewardList.Count>0 && coroutine==null)
        {
            coroutine=StartCoroutine(PlayAnim());
        }
    }

    IEnumerator PlayAnim()
    {

        while (rewardList.Count>0)
        {
            // The enum value indexes both sprite arrays directly, so their order must match the
            // RewardType values.
            var reward=(int)rewardList[0];
            rewardList.RemoveAt(0);
            sprite1.SetSprite(sprites1[reward]);
            sprite2.SetSprite(sprites2[reward]);
            animator.SetActive(true);
            AudioManager.PlayClip(AudioManager.Clip.获得Buff);
            yield return new WaitForSeconds(3);
            animator.SetActive(false);
            yield return new WaitForSeconds(0.1f);

        }

        coroutine = null;

    }
}
