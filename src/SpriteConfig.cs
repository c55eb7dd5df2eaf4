/*
 * ScriptableObject of atlases and sprite arrays used to fill UI images; it is loaded from
 * resources the first time Instance is read and then cached. Methods choose a sprite by an atlas
 * name or by using an enum or id as an array index, then pass it to SetSprite(Image, Sprite). That
 * call skips a missing image and keeps the current sprite when the sprite is null, so shadow
 * images can be left out.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using static UIManager;







[CreatAble]
public class SpriteConfig : ScriptableObject
{

    public SpriteAtlas ElementAtlas;



    public SpriteAtlas ShopAtlas;

    public SpriteAtlas GemShopAtlas;



    public Sprite[] boxSprites;

    public Sprite[] boxShadowSprites;



    public Sprite[] buyTypes;

    public Sprite[] earningsBuffs;

    public Sprite[] blaskets;



    static SpriteConfig s_instance;
    /// <summary>
    /// Uses Unity's null check, so a destroyed instance is loaded again on the next read.
    /// </summary>
    public static SpriteConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = Singleton<ResourcesManager>.Instance.LoadAsset<SpriteConfig>("ScriptableConfigs/SpriteConfig");
            }
            return s_instance;
        }
    }







    public Sprite GetBlasketSprite(Customer customer)
    {
        return blaskets[customer.blasketId];
    }


    /// <summary>
    /// The index is value divided by the array length, capped at the last entry: with 4 sprites,
    /// value 9 gives index 2 and value 20 gives index 3.
    /// </summary>
    public void SetEarningsBuffSprite(Image image, float value)
    {
        int idx = (int)(value / earningsBuffs.Length);

        idx = Mathf.Min(idx, earningsBuffs.Length - 1);
        SetSprite(image, earningsBuffs[idx]);
    }



    public void SetSprite(GameConfig.ElemtValue vo, Image image, Image shadow = null)
    {
        SetSprite(image, ElementAtlas.GetSprite(vo.IconName));
        SetSprite(shadow, ElementAtlas.GetSprite(vo.ShadowName));
    }

    /// <summary>
    /// Does nothing when there is no config for that level.
    /// </summary>
    public void SetElementSprite(int level, Image image, Image shadow = null)
    {
        GameConfig.ElemtValue vo = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.ElemtValue>(level);
        if (vo != null)
        {
            SetSprite(vo, image, shadow);
        }
    }

    /// <summary>
    /// Both arrays are indexed by the element's sourceType, so each must follow that enum's order.
    /// </summary>
    public void SetBoxSprite(Element element, Image image, Image shadow = null)
    {
        SetSprite(image, boxSprites[(int)element.sourceType]);
        SetSprite(shadow, boxShadowSprites[(int)element.sourceType]);
    }

    public void SetSprite(Element element, Image image, Image shadow = null)
    {
        SetSprite(image, ElementAtlas.GetSprite(element.Vo.IconName));
        SetSprite(shadow, ElementAtlas.GetSprite(element.Vo.ShadowName));
    }

	public void SetSprite(Goods element, Image image, Image shadow = null)
	{
		SetSprite(image, ElementAtlas.GetSprite(element.Vo.IconName));
		SetSprite(shadow, ElementAtlas.GetSprite(element.Vo.ShadowName));
	}


    public void SetSprite(Image image, StoreModel.BuyType buyType)
    {
        SetSprite(image, buyTypes[(int)buyType]);
    }

    public void SetSprite(Image image, GameConfig.TechnologyValue value)
    {
        SetSprite(image, ShopAtlas.GetSprite(value.Icon));
    }

    public void SetGemTagSprite(Image image, GameConfig.GoodsPrice value)
    {
        SetSprite(image, GemShopAtlas.GetSprite(value.TagName));
    }

    public void SetGemIconSprite(Image image, GameConfig.GoodsPrice value)
    {
        SetSprite(image, GemShopAtlas.GetSprite(value.Icon));
    }



	/// <summary>
	/// Gets the avatar info for the type and id from AvatarModel, then loads its Icon from
	/// Sprites/Avatar.
	/// </summary>
	public void SetAvatarSprite(Image image,AvatarType type,int id)
	{
		AvatarModel model = Singleton<ModelManager>.Instance.GetModel<AvatarModel>();
		GameConfig.AvatarInfo vo = model.GetAvatarInfo(type, id);
		Sprite sprite = Singleton<ResourcesManager>.Instance.LoadAsset<Sprite>("Sprites/Avatar/" + vo.Icon);
		SetSprite(image, sprite);
	}

	public void SetSprite(Image image, Sprite sprite)
    {
        if (!image)
        {
            return;
        }
        if (sprite)
        {
            image.sprite = sprite;
        }
    }
}
