/*
 * Window that grants an EarningBuff reward, either for 3 diamonds or after a successful rewarded
 * video. Granting closes the window first, and every close, rewarded or not, sets the special
 * event controller back to state 0.
 */
using Dorrimex.Event;
using Dorrimex.UI;
using Dorrimex.Util;

namespace Dorrimex.UI
{
    public class EarningEventView : UIWindow
    {

        public void DiamondBuy()
        {
            // The reward and the DiamondUsed log happen only when the 3 diamonds are actually
            // deducted.
            if (this.GetModel<StateModel>().MinusDiamond(3))
            {
                Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.DiamondUsed, "Type", "EarningEvent", "Count", 3);
                GetReward();
            }
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            // Logs "Ready" on every enable, without checking whether a video is available.
            Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "EarningEvent", "State", "Ready");
        }

        public void FreeBuy()
        {
            Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "EarningEvent", "State", "Show");
            Dorrimex.AD.ADManager.Instance.ShowRewardedVideo((v) =>
            {
                if (v)
                {
                    GetReward();
                    Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "EarningEvent", "State", "Success");
                }
                else
                {
                    Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "EarningEvent", "State", "Fail");
                }
            });
        }

        private void GetReward()
        {
            // Close runs before the reward is added, so ChangeState(0) fires before AddReward.
            Close();
            RewardModel rewardModel = this.GetModel<RewardModel>();
            RewardData data = new RewardData { type = RewardType.EarningBuff };
            rewardModel.AddReward(data);

            Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RandomOutPut, "Type", "coins*5");
        }

        public override void Close()
        {
            base.Close();

            // Placed after base.Close so the state reset also runs when the player dismisses the
            // window without buying.
            SpecialEventController.Instance.ChangeState(0);
        }
    }
}
