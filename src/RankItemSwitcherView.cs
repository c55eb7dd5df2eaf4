/*
 * Chooses one of four RankItemView layouts for a leaderboard row, hides all the others and fills
 * the chosen one.
 */
using UnityEngine;

public class RankItemSwitcherView : MonoBehaviour
{
    public RankItemView[] items;
    public void SetItem(int ranknum, string name, System.Numerics.BigInteger num, bool isSelf)
    {
        RankItemView rankItemView;
        // Rank 1 takes priority over isSelf, so a player in first place gets the rank-1 layout.
        // Otherwise, the player's own row uses element 0, ranks below 4 use element 2, and all
        // others use element 3.
        if (ranknum == 1)
        {
            rankItemView = items[1];
        }
        else if (isSelf)
        {
            rankItemView = items[0];
        }
        else if (ranknum < 4)
        {
            rankItemView = items[2];
        }
        else
        {
            rankItemView = items[3];
        }
        foreach (var v in items)
        {
            v.gameObject.SetActive(false);
        }
        rankItemView.gameObject.SetActive(true);
        rankItemView.SetData(ranknum, name, num.NumberToString(), isSelf);
    }
}
