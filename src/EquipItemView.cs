/*
 * Fills one technology slot, choosing the background from bgs by BuffName1 (1-based) and setting
 * the icon through SpriteConfig.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipItemView : GameBehaviour
{
    public Sprite[] bgs;
    public Image icon;
    public Image bg;
    public void SetData(GameConfig.TechnologyValue value)
    {
        bg.sprite = bgs[value.BuffName1 - 1];
        SpriteConfig.Instance.SetSprite(icon, value);
    }
}
