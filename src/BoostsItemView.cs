/*
 * Shows one boost config entry as a shop row and hands that same entry to OnBuy when clicked; the
 * grid owner sets OnBuy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoostsItemView : View
{
    public Text nameLabel;
    public Text coinsLabel;
    public Text desLabel;
    public Text diamondLabel;
    public Image iconImage;
    public Sprite[] sprites;
    GameConfig.Boosts data;
    public Action<GameConfig.Boosts> OnBuy;
    public void SetData(GameConfig.Boosts data)
    {
        this.data = data;
        nameLabel.text = data.name;
        desLabel.text = data.des;
        // The sprite index is id minus one, so id 1 shows sprites[0]; an id past the end of the
        // array leaves the icon unchanged.
        if (data.id - 1 < sprites.Length)
        {
            iconImage.sprite = sprites[data.id - 1];
        }
        diamondLabel.text = data.diamond.ToString();
        // Example: an offline speed of 5 per second and hour 2 give 5 × 2 × 3600 = 36000 coins.
        double earning = this.GetModel<GameModel>().GetOffLineEarningSpeed() * data.hour * 3600;
        coinsLabel.text = Extend.NumberToString(earning);

    }

    public void OnClick()
    {
        OnBuy?.Invoke(data);
    }

}
