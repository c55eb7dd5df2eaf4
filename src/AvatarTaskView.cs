/*
 * Shows the first unfinished avatar task configured for one AvatarType. It displays owned count
 * over required count, the task description, the reward icon and amount, and a greyed button
 * state. It rebuilds on Start and on reward or new-avatar events for its own type. Once every task
 * of that type is finished, it hides itself. A click claims the reward of the task being shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarTaskView : GameBehaviour
{
    public AvatarType type;
    public Text completed_Text;
    public Text des_text;
    public Text reward_Text;
    public Image rewardtype_image;
    public Sprite[] rewardTypeSprites;
    public GreySpriteToggle spriteToggle;

    private GameConfig.AvatarTaskInfo cfg;

    protected override void Start()
    {
        base.Start();
        UpdateView();
    }

    [ListenEventType(AvatarModel.Event.OnGetReward)]
    [ListenEventType(AvatarModel.Event.OnAddAvatar)]
    void OnAddAvatar(AvatarType avatarType)
    {
        // Events for any other AvatarType are ignored.
        if (avatarType == type)
        {
            UpdateView();
        }
    }

    void UpdateView()
    {
        cfg = null;
        var model = GetModel<AvatarModel>();
        var cur = model.ownedAvatars[type].Count;

        var list = GetConfig<GameConfig.AvatarTaskInfoCfg>().configs.FindAll(info => info.Type == (int)type);
        // Tasks are checked in config order and the first unfinished one is shown. Example: if
        // tasks A and B are both unfinished, A is shown even when only B could be claimed.
        for (int i = 0; i < list.Count; i++)
        {
            if (!model.IsTaskFinished(list[i].id))
            {
                cfg = list[i];
                break;
            }
        }

        if (cfg != null)
        {
            completed_Text.text = $"{cur}/{cfg.Count}";
            des_text.text = cfg.Des;
            // RewardType indexes rewardTypeSprites directly, so the array needs an entry for every
            // reward type used in config. For type 0 the amount is formatted with NumberToString,
            // and for other types it is printed as is.
            rewardtype_image.sprite = rewardTypeSprites[cfg.RewardType];
            reward_Text.text = cfg.RewardType == 0
                ? cfg.Num.NumberToString(false)
                : cfg.Num.ToString();
            gameObject.SetActive(true);
            // The toggle receives the inverse of CanFinishTask for the shown task.
            spriteToggle.Value = !model.CanFinishTask(cfg.id);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClickBtn()
    {
        // cfg is null when no task is shown, and then the click does nothing.
        if (cfg != null)
        {
            var model = GetModel<AvatarModel>();
            model.GetReward(cfg.id);
        }
    }
}
