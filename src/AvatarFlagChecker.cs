/*
 * Once a second, scans the avatar config for avatars that qualify. An avatar qualifies if the
 * player does not own it, its BuyType is not negative, and it can be obtained right now. flagObj
 * is shown when at least one qualifies, and openBtn is pointed at the AvatarType of the first one
 * in config order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

public class AvatarFlagChecker : MonoBehaviour
{
    public GameObject flagObj;
    public WindowOpenBtn openBtn;

    private void Start()
    {
        // The first check runs at once, then again every second until OnDestroy cancels it.
        InvokeRepeating(nameof(CheckState), 0, 1);
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }

    private void CheckState()
    {
        var avatarModel = this.GetModel<AvatarModel>();
        var avatarInfos = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.AvatarInfoCfg>().configs;
        var infos = avatarInfos.Where(a => avatarModel.HasAvatar(a.id) == false && a.BuyType >= 0 && GetState(a))
            .ToList();
        flagObj.SetActive(infos.Count > 0);
        if (infos.Count > 0)
        {
            var first = infos[0];
            var type = (AvatarType) first.Type;
            // When nothing qualifies, only the flag is hidden, and openBtn.arg keeps its last
            // value.
            openBtn.arg = type.ToString();
        }
    }

    private bool GetState(GameConfig.AvatarInfo info)
    {
        var stateModel = Singleton<ModelManager>.Instance.GetModel<StateModel>();
        // BuyType 0 compares current money with the price, 1 compares diamonds with the price, and
        // 2 needs a rewarded video to be ready. Any other value counts as not obtainable.
        switch (info.BuyType)
        {
            case 0:
                return stateModel.CurrentMoney.Value >= info.Price;
            case 1:
                return stateModel.Diamond.Value >= info.Price;
            case 2:
                return Dorrimex.AD.ADManager.Instance.IsRewardedVideoReady();
        }

        return false;
    }
}
