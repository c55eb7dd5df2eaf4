/*
 * Leaderboard window that inserts the player among the configured rank entries by total earnings.
 * UpdateView finds the player's position, builds the scrolling list with SetItem filling each row,
 * and scrolls to that position. A separate pinned self_item row is shown only while the player's
 * row is scrolled out of view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;

public class RankView : UIWindow
{
    public Transform grid;
    public GameObject prefab;
    public ScrollLoop scrollLoop;
    public RankItemSwitcherView self_item;

    List<GameConfig.Rank> configs;
    int m_rank;
    BigInteger m_earning;

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }

    public void UpdateView()
    {
        configs = GetConfig<GameConfig.RankCfg>().configs;
        m_earning = GetModel<StateModel>().TotalMoney.Value;
        m_rank = 0;
        // m_rank becomes one past the highest index whose earnings beat the player's. For example,
        // with earnings 500, 300, 100 and a player at 200, index 1 wins, m_rank is 2 and the
        // player shows as rank 3. If nothing beats the player, m_rank stays 0; if every entry
        // does, it becomes configs.Count.
        for (int i = configs.Count - 1; i >= 0; i--)
        {
            var earning = new BigInteger(configs[i].TotalEarnings);
            if (earning > m_earning)
            {
                m_rank = i + 1;
                break;
            }
        }
        scrollLoop.InitChilds(configs.Count, prefab, SetItem);
        if (m_rank >= configs.Count)
        {
            // When every entry beats the player, the pinned row shows rank -1, which RankItemView
            // prints as "100+".
            self_item.SetItem(-1, string.Empty, m_earning, true);
        }
        else
        {
            self_item.SetItem(m_rank + 1, string.Empty, m_earning, true);
        }
        // The list scrolls to the player's row, or to the top if the player is not in the list.
        if (m_rank < configs.Count)
        {
            scrollLoop.SetIndex(m_rank);
        }
        else
        {
            scrollLoop.SetIndex(0);
        }
    }

    /// <summary>
    /// The list has configs.Count rows, and the player's row occupies index m_rank. For example,
    /// with 3 entries and m_rank 1: row 0 shows configs[0], row 1 shows the player, and row 2 shows
    /// configs[1], so configs[2] is pushed off the end. When m_rank equals Count, each row maps
    /// straight to configs[index].
    /// </summary>
    void SetItem(int index, GameObject obj)
    {
        if (index == m_rank)
        {
            obj.GetComponent<RankItemSwitcherView>().SetItem(m_rank + 1, string.Empty, m_earning, true);
        }
        else if (index > m_rank && m_rank < configs.Count)
        {
            var rank = configs[index - 1];
            obj.GetComponent<RankItemSwitcherView>().SetItem(index + 1, rank.PlayID.ToString(), new BigInteger(rank.TotalEarnings), false);
        }
        else
        {
            var rank = configs[index];
            obj.GetComponent<RankItemSwitcherView>().SetItem(index + 1, rank.PlayID.ToString(), new BigInteger(rank.TotalEarnings), false);
        }
    }

    private void Update()
    {
        // The pinned copy hides while the scroll view shows the player's real row, so the player
        // never appears twice.
        if (scrollLoop.IsInner(m_rank))
        {
            self_item.gameObject.SetActive(false);
        }
        else
        {
            self_item.gameObject.SetActive(true);
        }
    }
}
