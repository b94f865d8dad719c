/*
 * Revenge variant of the preview screen: it shows the aggressor from a stored battle report and
 * lets the player start a battle against that report. The report id and target id are kept in
 * static fields so Reinit can rebuild the same preview.
 */
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    using Rambo.Models;

    public class ScreenRevengePreview : ScreenPreview {
        /// <summary>
        /// Static, so Reinit on any instance replays the last report shown.
        /// </summary>
        private static int _battleReportId;

        public override void Reinit()
        {
            Init(_battleReportId, _id);
        }

        public void Init(int battleReportId, string id) {
            _lastScreenPrivewType = typeof(ScreenRevengePreview);
            _id = id;
            _battleReportId = battleReportId;
	        
	        _homeButton.Init(BackButtonType.Home);

	        var battleReport = _logic.Data.self.battleReports[_battleReportId];

            // True when an owner is present whose userId differs from self's; the level then comes
            // from the owner's exp and the rating from the owner's player, with null treated as 0.
            // Otherwise both are taken from the report.
            var isMyReport = _logic.Data.owner != null && _logic.Data.owner.userId != _logic.Data.self.userId;
            var aggressorLvl = isMyReport
                ? _logic.Queries.GetLevel(_logic.Data.owner.player.exp ?? 0)
                : battleReport.aggressorLevel;
				
	        var aggressorName = battleReport.aggressorName;

            var aggressorRating = isMyReport ? _logic.Data.owner.player.rating ?? 0 : battleReport.aggressorRating;
	        var reward = _logic.Data.self.battleReports[_battleReportId].battleReward;

            Init(aggressorName, aggressorLvl, aggressorRating, reward);
        }

        /// <summary>
        /// Bonus-inclusive rewards for this report; the base class subtracts the base reward from
        /// them to get the bonus shown.
        /// </summary>
        protected override PlayerResources GetTotalResources()
        {
            return PlayerResources.Create(_logic.Queries.CalculateBattleReportRewardResourceWithBonus(_battleReportId));
        }
        
        protected override void OnAttackButtonClicked() {
            GameStateManager.StartBattleReportBattle(_battleReportId, _id);
        }
    }
}
