/*
 * Sells technology upgrades one level at a time. A request is accepted only for the level directly
 * above the owned one and is paid in gold at the price in that level's config. On success the
 * owned level rises and is reported to listeners.
 */
using Dorrimex.Analysis;
using GameConfig;

public class TechnologyController : Controller
{
    private TechnologyModel technologyModel;
    private StateModel stateModel;

    public override void Init()
    {
        base.Init();
        this.technologyModel = GetModel<TechnologyModel>();
        this.stateModel = GetModel<StateModel>();
    }

    [ListenEventType(InputEvent.BuyTechnology)]
    private void OnBuyTechnology(TechnologyValue value)
    {
        int level = value.Level;
        TechnologyType type = (TechnologyType)value.BuffName1;
        // Skipped or already owned levels are ignored; with level 2 owned, only a level 3 request
        // goes on.
        if (level == technologyModel.curLevels[type] + 1)
        {
            var technologyVo = technologyModel.GetTechnologyVo(type, level);
            if (stateModel.MinusMoney(technologyVo.BuffPrice))
            {
                technologyModel.curLevels[type] += 1;
                if (type == TechnologyType.Earnings)
                {
                    AnalysisManager.Instance.Event("BuffOutput", "Type", "Earning", "Level", technologyModel.curLevels[type]);
                }
                else
                {
                    AnalysisManager.Instance.Event("BuffOutput", "Type", "Discount", "Level", technologyModel.curLevels[type]);
                }

                // Listeners get the bought level, which now equals the stored one.
                Dispatch(TechnologyEvent.OnCurLevelUpdate, type, level);
            }
            else
            {
                Dispatch(GameEvent.ErrorMessage, ErrorMessageType.NoEnoughMoney);
            }
        }
    }
}
