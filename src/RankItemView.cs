/*
 * Fills one leaderboard row. All optional images start hidden, then the rank decides what to show:
 * a negative rank prints "100+" over text_bg, rank 1 enables rankImage and bgImage, ranks 2 and 3
 * set rankImage from rankSprite, and higher ranks print the number over text_bg. Every field is
 * null-checked, so a layout may leave any of them unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItemView : MonoBehaviour
{
    public Image rankImage;
    public Image text_bg;
    public Image bgImage;
    public Sprite[] rankSprite;
    public Text rank;
    public Text nameText;
    public Text numText;

    public void SetData(int ranknum, string name, string num, bool isSelf)
    {
        // Everything is hidden first because rows are reused and may still show the previous
        // rank's images.
        if (text_bg)
        {
            text_bg.enabled = false;
        }
        if (rankImage)
        {
            rankImage.enabled = false;
        }
        if (bgImage)
        {
            bgImage.enabled = false;
        }
        if (ranknum < 0)
        {
            if (rank)
            {
                rank.text = "100+";
            }
            if (text_bg)
            {
                text_bg.enabled = true;
            }
        }
        else
        {
            if (ranknum == 1)
            {
                if (rankImage)
                {
                    // Rank 1 keeps whatever sprite rankImage already has; only ranks 2 and 3 swap
                    // it.
                    rankImage.enabled = true;
                }
                if (bgImage)
                {
                    bgImage.enabled = true;
                }
            }
            else if (ranknum < 4)
            {
                if (rankImage)
                {
                    // The sprite index is rank minus one, so rank 2 uses element 1 and rank 3 uses
                    // element 2.
                    rankImage.sprite = rankSprite[ranknum - 1];
                    rankImage.enabled = true;
                }
            }
            else
            {
                if (rank)
                {
                    rank.text = ranknum.ToString();
                }
                if (text_bg)
                {
                    text_bg.enabled = true;
                }
            }
        }
        if (nameText)
        {
            // The player's own row reads "You"; other rows read "ID:" followed by the name.
            nameText.text = isSelf ? "You" : "ID:" + name;
        }
        if (numText)
        {
            numText.text = num;
        }
    }
}
