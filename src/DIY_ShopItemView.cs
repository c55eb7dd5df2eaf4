/*
 * Shows one avatar of a given type and id in the shop: icon, name, price or ad button, lock icon
 * and equipped tag. Clicking an owned avatar equips it. Clicking an unowned one, or pressing the
 * ad button, tries to buy it by coins, diamonds or a rewarded video, depending on the avatar's
 * BuyType. Each successful purchase is logged to analytics. The cell redraws whenever an avatar of
 * the same type is added or changed.
 */
using Dorrimex.AD;
using Dorrimex.Analysis;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Dorrimex.Event;
using Dorrimex.Util;

public class DIY_ShopItemView : GameBehaviour, IPointerClickHandler
{
    public Image icon_image;
    public Image tag_image;
    public Image lock_image;
    public Image buyType_image;
    public Text name_text;
    public Text price_Text;
    public GameObject unLock_obj;
    public GameObject newTag_obj;

    public Sprite[] buyTypeSprites;
    public ADBtnStateComponent aDBtnState;

    public GreySpriteToggle spriteToggle;


    /// <summary>
    /// Identify which avatar this cell shows. They hold default values until SetData is called, so
    /// the OnEnable refresh before SetData looks up type default and id 0.
    /// </summary>
    AvatarType m_type;
    int m_id;

    protected override void Awake()
    {
        base.Awake();
        newTag_obj.gameObject.SetActive(false);
        // The ad button's state argument is ignored. Pressing it follows the same purchase path as
        // clicking a locked cell.
        aDBtnState.onClickBtn = (state) =>
        {
            OnClickBtn();
        };
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        aDBtnState.RefreshStatus();
        UpdateView();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var avatarModel = this.GetModel<AvatarModel>();

        // Owned avatars are equipped directly. newTag is hidden so the mark set on purchase
        // disappears once the avatar is used.
        if (avatarModel.HasAvatar(m_type, m_id))
        {
            this.GetModel<AvatarModel>().SetAvatar(m_type, m_id);
            newTag_obj.gameObject.SetActive(false);
        }
        else
        {
            OnClickBtn();
        }
    }

    public void OnClickBtn()
    {
        var avatarModel = this.GetModel<AvatarModel>();
        var avatarInfo = avatarModel.GetAvatarInfo(m_type, m_id);
        // An id with no avatar info makes a click do nothing.
        if (avatarInfo != null)
        {
            if (avatarInfo.BuyType == 0) // 金币
            {
                // The avatar is granted only when the coin deduction succeeds. On failure nothing
                // is granted or logged.
                if (this.GetModel<StateModel>().MinusMoney(avatarInfo.Price))
                {
                    avatarModel.AddAvatarReward(m_type, m_id);
                    newTag_obj.gameObject.SetActive(true);
                    AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.SkinsOutput, "Type", m_type.ToString() + m_id, "Way", "金币");
                }
            }
            else if (avatarInfo.BuyType == 1) //钻石
            {
                if (this.GetModel<StateModel>().MinusDiamond(avatarInfo.Price))
                {
                    avatarModel.AddAvatarReward(m_type, m_id);
                    newTag_obj.gameObject.SetActive(true);
                    AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.SkinsOutput, "Type", m_type.ToString() + m_id, "Way", "钻石");
                    // Diamond purchases log a second DiamondUsed event whose count is the avatar's
                    // Price.
                    AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.DiamondUsed, "Type", "Skins:" + m_type.ToString() + m_id, "Count", avatarInfo.Price);
                }
            }
            else if (avatarInfo.BuyType == 2) // 奖励视频
            {
                AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "Skins", "State", "Show");
                // The grant happens inside the callback, so it may arrive after this method has
                // returned, and only when the callback reports true.
                ADManager.Instance.ShowRewardedVideo((v) =>
                {
                    if (v)
                    {
                        this.GetModel<AvatarModel>().AddAvatarReward(m_type, m_id);
                        newTag_obj.gameObject.SetActive(true);
                        AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.SkinsOutput, "Type", m_type.ToString() + m_id, "Way", "视频");

                        AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "Skins", "State", "Success");
                    }
                    else
                    {
                        AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "Skins", "State", "Fail");
                    }
                });
            }
        }
    }

    public void SetData(AvatarType type, int id)
    {
        m_type = type;
        m_id = id;

        UpdateView();
    }

    /// <summary>
    /// Filters only by type, not id. Adding or equipping any avatar of this type redraws every cell
    /// of that type, which keeps the equipped tag on just one cell.
    /// </summary>
    [ListenEventType(AvatarModel.Event.OnAddAvatar)]
    [ListenEventType(AvatarModel.Event.OnAvatarChanage)]
    void OnEvent(AvatarType type, int id)
    {
        if (type == m_type)
        {
            UpdateView();
        }
    }

    void UpdateView()
    {
        var avatarModel = this.GetModel<AvatarModel>();
        var avatarInfo = avatarModel.GetAvatarInfo(m_type, m_id);

        if (avatarInfo != null)
        {
            unLock_obj.SetActive(true);

            // BuyType 2 shows the ad button in place of the price display.
            if (avatarInfo.BuyType == 2)//看广告
            {
                aDBtnState.gameObject.SetActive(true);
            }
            else//购买
            {
                aDBtnState.gameObject.SetActive(false);

                // The BuyType is used directly as an index into buyTypeSprites. BuyType 0 gets
                // sprite 0 and a gold price; any other non-negative value gets a diamond price.
                if (avatarInfo.BuyType >= 0)
                {
                    buyType_image.sprite = buyTypeSprites[avatarInfo.BuyType];
                    price_Text.GetComponent<PriceTextCtr>().SetValue(avatarInfo.BuyType == 0 ? StoreModel.BuyType.Glod : StoreModel.BuyType.Dimond, avatarInfo.Price);
                }
            }

            name_text.text = avatarInfo.Name;

            // Unowned avatars show the lock icon and turn on the grey sprite toggle.
            bool locked = !avatarModel.HasAvatar(m_type, m_id);
            tag_image.gameObject.SetActive(avatarModel.GetCurrentAvatarID(m_type) == m_id);
            lock_image.gameObject.SetActive(locked);
            spriteToggle.Value = locked;

            SpriteConfig.Instance.SetAvatarSprite(icon_image, m_type, m_id);
        }
        else
        {
            // Without avatar info the unlocked content is hidden, but the other fields keep
            // whatever they showed before.
            unLock_obj.SetActive(false);
        }
    }

}
