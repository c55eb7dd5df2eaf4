/*
 * Turns a RewardData into an icon and a short label. Element rewards use the element config at the
 * reward value. Avatar rewards split the value into an avatar type and an id. Every other type
 * indexes rewardSprites by its enum value, so that array must follow RewardType's order.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;


public class RewardTypeConfig : BaseScriptConfig<RewardTypeConfig>
{
    public Sprite[] rewardSprites;

    public void SetRewardSprite(Image image, RewardData reward)
    {
        if (reward.type == RewardType.Element)
        {
            // The value is the element level, as the Lv. label in GetRewardDes shows, cast to int
            // for the config key.
            var vo = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.ElemtValue>((int)reward.value);
            SpriteConfig.Instance.SetSprite(vo, image);
        }
        else if (reward.type == RewardType.Avatar)
        {
            int value = (int)reward.value;
            // The value packs type*100+id: 205 gives avatar type 2 and id 5.
            AvatarType avatarType =(AvatarType)(value / 100);
            SpriteConfig.Instance.SetAvatarSprite(image, avatarType, value % 100);
            image.SetNativeSize();
        }
        else
        {
            SetSprite(image, rewardSprites[(int)reward.type]);
        }
    }

    /// <summary>
    /// Glod goes through NumberToString for its count, while Dimond and the default case print the
    /// raw value; the buff types use fixed text, and Avatar looks up its configured name.
    /// </summary>
    public string GetRewardDes(RewardData reward)
    {
        string des = string.Empty;

        switch (reward.type)
        {
            case RewardType.Dimond:
                des = string.Format("+{0}", reward.value);
                break;
            case RewardType.Glod:
                des = string.Format("+{0}", reward.value.NumberToString());
                break;
            case RewardType.Box:
                des = string.Format("x{0}", reward.value);
                break;
            case RewardType.TableSlot:
                des = string.Format("+{0} region", reward.value);
                break;
            case RewardType.ShelfSlot:
                des = string.Format("+{0} shelf", reward.value);
                break;
            case RewardType.Element:
                des = string.Format("Lv.{0}", reward.value);
                break;
            case RewardType.EarningBuff:
                des = "Earning x5";
                break;
            case RewardType.SpeedBuff:
                des = "Income x2";
                break;

            case RewardType.Avatar:
                des = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.AvatarInfo>((int)reward.value).Name;
                break;
            default:
                des = string.Format("+{0}", reward.value);
                break;
        }

        return des;
    }
}
