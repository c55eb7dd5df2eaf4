/*
 * Tracks, for each AvatarType, which avatar ids the player owns, which one is equipped, and which
 * avatar tasks have already paid out. An avatar is named either by type and id or by one uid equal
 * to type × 100 + id, and HasAvatar, AddAvatar and GetUID convert between the two forms. Rewards
 * are not granted here: AddAvatarReward and GetReward hand RewardData to RewardModel. AddAvatar,
 * GetReward and SetAvatar update the dictionaries and dispatch Event values so listeners can
 * react.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
[System.Serializable]
public class AvatarModel : Model
{
    /// <summary>
    /// Equipped id per type. Init fills every key on a new instance, so the indexers below assume
    /// the type is present.
    /// </summary>
    [Serialize(nameof(currentAvatars))]
    public Dictionary<AvatarType, int> currentAvatars = new Dictionary<AvatarType, int>();

    [Serialize(nameof(ownedAvatars))]
    public Dictionary<AvatarType, HashSet<int>> ownedAvatars = new Dictionary<AvatarType, HashSet<int>>();

    /// <summary>
    /// Ids of avatar tasks whose reward has been claimed; GetReward checks this set so each task
    /// pays once.
    /// </summary>
    [Serialize(nameof(finishedTask))]
    public HashSet<int> finishedTask = new HashSet<int>();

    public AvatarModel()
    {
        Init();
    }

    public AvatarModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Gives every AvatarType value id 1 as owned and equipped, so a fresh model has a valid
    /// current avatar for each type.
    /// </summary>
    private void Init()
    {
        foreach (AvatarType type in System.Enum.GetValues(typeof(AvatarType)))
        {
            ownedAvatars[type] = new HashSet<int>();
            ownedAvatars[type].Add(1);
            currentAvatars[type] = 1;
        }
    }

    public enum Event
    {
        OnAddAvatar,
        OnAvatarChanage,
        OnGetReward,
    }

    public bool HasAvatar(int uid)
    {
        // Splits a uid built by GetUID: 205 / 100 gives type 2 and 205 % 100 gives id 5. Ids must
        // stay below 100 for the conversion to round-trip.
        AvatarType type = (AvatarType)(uid / 100);
        int id = uid % 100;
        return this.ownedAvatars[type].Contains(id);
    }

    public bool HasAvatar(AvatarType type, int id)
    {
        return ownedAvatars[type].Contains(id);
    }

    public bool IsTaskFinished(int id)
    {
        return finishedTask.Contains(id);
    }

    /// <summary>
    /// Avatars already owned are skipped. Any other avatar is sent to RewardModel as an Avatar
    /// reward valued by its uid; it is not added to ownedAvatars here.
    /// </summary>
    public void AddAvatarReward(AvatarType type, int id)
    {
        if (ownedAvatars[type].Contains(id))
        {
            return;
        }
        this.GetModel<RewardModel>().AddReward(new RewardData
        {
            type = RewardType.Avatar,
            value = GetUID(type, id),
        });
    }

    public void AddAvatar(int uid)
    {
        AvatarType type = (AvatarType)(uid / 100);
        int id = uid % 100;
        if (ownedAvatars[type].Contains(id))
        {
            return;
        }
        ownedAvatars[type].Add(id);
        this.Dispatch<Event>(Event.OnAddAvatar, type, id);
    }

    public int GetUID(AvatarType type, int id)
    {
        return id + (int)type * 100;
    }

    /// <summary>
    /// Pays a task once the number of owned avatars of the config's Type reaches the config's
    /// Count. A task that is already claimed, has no config, or is not yet met returns without
    /// effect.
    /// </summary>
    public void GetReward(int id)
    {
        if (finishedTask.Contains(id))
        {
            return;
        }
        var data = this.GetConfig<GameConfig.AvatarTaskInfo>(id);
        if (data == null)
        {
            return;
        }
        int ownedCount = ownedAvatars[(AvatarType)data.Type].Count;
        if (data.Count > ownedCount)
        {
            return;
        }
        // RewardType 0 pays Num as gold. Any other value pays Num as diamonds and also logs the
        // diamond output.
        if (data.RewardType == 0)
        {
            this.GetModel<RewardModel>().AddReward(new RewardData
            {
                type = RewardType.Glod,
                value = data.Num,
            });
        }
        else
        {
            this.GetModel<RewardModel>().AddReward(new RewardData
            {
                type = RewardType.Dimond,
                value = data.Num,
            });
            Dorrimex.Analysis.AnalysisManager.Instance.Event("DiamondOutPut", "Type", "SkinsTask", "Count", data.Num);
        }

        finishedTask.Add(id);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("SkinsTask", "Type", data.Type.ToString(), "Level", data.Count, "State", "Get");
        this.Dispatch<Event>(Event.OnGetReward, (AvatarType)data.Type);
    }

    /// <summary>
    /// Checks only the owned-count threshold, not whether the task was already claimed; use
    /// IsTaskFinished for that.
    /// </summary>
    public bool CanFinishTask(int id)
    {
        var data = this.GetConfig<GameConfig.AvatarTaskInfo>(id);
        if (data == null)
        {
            return false;
        }
        int ownedCount = ownedAvatars[(AvatarType)data.Type].Count;
        return data.Count <= ownedCount;
    }

    /// <summary>
    /// Equips only an id that has config data, is owned and differs from the current one, so the
    /// change event fires only on a real change.
    /// </summary>
    public void SetAvatar(AvatarType type, int id)
    {
        if (GetAvatarInfo(type, id) == null)
        {
            return;
        }
        if (!ownedAvatars[type].Contains(id))
        {
            return;
        }
        if (currentAvatars[type] == id)
        {
            return;
        }

        currentAvatars[type] = id;
        this.Dispatch(Event.OnAvatarChanage, type, id);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("SkinsUesd", "Type", type.ToString() + id);
    }

    public int GetCurrentAvatarID(AvatarType type)
    {
        return currentAvatars[type];
    }

    public GameConfig.AvatarInfo GetCurrentAvatarInfo(AvatarType type)
    {
        return GetAvatarInfo(type, currentAvatars[type]);
    }

    public GameConfig.AvatarInfo GetAvatarInfo(AvatarType type, int id)
    {
        return Singleton<ConfigManager>.Instance.GetConfig<GameConfig.AvatarInfo>(GetUID(type, id));
    }
}
