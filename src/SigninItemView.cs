/*
 * Fills one daily sign-in slot from a 1-based day id. Days at or below the model's signed count
 * get the mask and mark overlays, and only the next day to sign shows the effect. The reward icon
 * and amount text come from the sign-in config for that id, and day 7 also fills a second reward.
 * For example, with SignedCount 3, days 1–3 are marked and day 4 carries the effect.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

using Dorrimex.Util;
using RotaryHeart.Lib.SerializableDictionary;

public class SigninItemView : MonoBehaviour
{
    /// <summary>
    /// Maps each reward type to its icon sprite, and is filled in the inspector.
    /// </summary>
    [Serializable]
    public class EffectAssetDic : SerializableDictionaryBase<SigninRewardType, Sprite> { }
    
    public Text title_text;
    public Text value_text;
    public Text value_text2;
    public Image icon_image;
    public Image icon_image2;
    public Image mark_image;
    public Image mask_image;
    public EffectAssetDic icon_dic;
    public GameObject effect;
    
    public void SetData(int id)
    {
        var signinModel = Singleton<ModelManager>.Instance.GetModel<SigninModel>();
        title_text.text = "Day" + id;
        effect.SetActive(id == signinModel.SignedCount + 1);

        if (id <=signinModel.SignedCount)
        {
            mask_image.gameObject.SetActive(true);
            mark_image.gameObject.SetActive(true);
        }
        else
        {
            mask_image.gameObject.SetActive(false);
            mark_image.gameObject.SetActive(false);
        }

        var config = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.Signin>(id);
        var type = (SigninRewardType)config.type;
        // The config's type is cast to SigninRewardType and used as the key, so every type used in
        // the configs needs an entry in icon_dic.
        icon_image.sprite = icon_dic[type];
        value_text.text = GetValueText(type, config.value);

        // Only day 7 carries a second reward through type2 and value2; on other days icon_image2
        // and value_text2 are left as they are.
        if (id == 7)
        {
            var type2 = (SigninRewardType)(config.type2);
            icon_image2.sprite = icon_dic[type2];
            value_text2.text = GetValueText(type2, config.value2);
        }
    }

    /// <summary>
    /// Builds the amount label with an "x" prefix: Boots adds an hour suffix (value 2 gives "x2h"),
    /// Diamond and Box add the bare number (5 gives "x5"), and any other type returns just "x".
    /// </summary>
    private string GetValueText(SigninRewardType type, int value)
    {
        var str = "x";
        switch (type)
        {
            case SigninRewardType.Boots:
                str += value + "h";
                break;
            case SigninRewardType.Diamond:
            case SigninRewardType.Box:
                str += value;
                break;
        }
        return str;
    }
}
