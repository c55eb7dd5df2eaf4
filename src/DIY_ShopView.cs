/*
 * Shop page for one avatar type. It fills its grid with nine item cells, adds an avatar task panel
 * once on start, and logs a "Ready" analytics event when a rewarded video is available on enable.
 */
using UnityEngine;
using Dorrimex.Event;
using Dorrimex.Analysis;
using Dorrimex.AD;

public class DIY_ShopView : View
{
    public AvatarType type;
    public Transform grid;
    public GameObject prefab;
    public GameObject taskPrefab;

    protected override void Start()
    {
        base.Start();

        UpdateView();

        GameObject.Instantiate(taskPrefab, transform).GetComponent<AvatarTaskView>().type = type;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (ADManager.Instance.IsRewardedVideoReady())
        {
            AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "Skins", "State", "Ready");
        }
    }

    public void UpdateView()
    {
        // The grid index is zero-based, so cells get ids 1 through 9.
        UpdateGrid(grid, prefab, 9, (i, obj) =>
        {
            obj.GetComponent<DIY_ShopItemView>().SetData(type, i + 1);
        });
    }
}
