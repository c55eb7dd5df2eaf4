/*
 * Checks StoreModel once a second from Awake onward and keeps the toogle object active only while
 * IsGiftOpen returns true.
 */
using UnityEngine;

/// <summary>
/// 星火礼包开启时出现金色背景
/// </summary>
public class GiftOpenStateView : GameBehaviour
{
    public GameObject toogle;
    protected override void Awake()
    {
        base.Awake();
        // InvokeRepeating looks up UpdateState by its string name, so renaming that method stops
        // the polling without any compile error.
        InvokeRepeating("UpdateState", 0, 1);
    }

    void UpdateState()
    {
        var storeModel = GetModel<StoreModel>();
        if(storeModel.IsGiftOpen())
        {
            toogle.gameObject.SetActive(true);
        }
        else
        {
            toogle.gameObject.SetActive(false);
        }
    }
}
