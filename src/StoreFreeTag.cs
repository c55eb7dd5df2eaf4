/*
 * While enabled, checks once a second whether the highest gold-buyable element can be had for
 * free, and shows the free tag if so. The new tag shows only when the free tag is hidden and
 * newElementFlag is positive. Disabling stops the checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreFreeTag : GameBehaviour
{
    public Image tagImage;
    public Image newTag;
    StoreModel storeModel;
    protected override void Awake()
    {
        base.Awake();
        storeModel = this.GetModel<StoreModel>();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        InvokeRepeating("UpdateState", 0, 1);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke();
    }

    void UpdateState()
    {
        tagImage.gameObject.SetActive(storeModel.CanBuyElementByFree(storeModel.MaxGlodCanBuyLevel));

        if (tagImage.IsActive())
        {
            newTag.gameObject.SetActive(false);
        }
        else
        {
            newTag.gameObject.SetActive(storeModel.newElementFlag > 0);
        }
    }
}
