/*
 * Preview screen for a global map cell before an attack. Init shows the cell's name, level and
 * reward, and sets the back button to return to the global map. The overrides take the win rating,
 * the reward with bonus and the battle start from the stored cell id.
 */
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
using lanvetor;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
	public class ScreenCellPreview : ScreenPreview
	{
		/// <summary>
		/// Static, so the cell id outlives the instance and Reinit can rebuild the screen from it.
		/// </summary>
		private static string _cellId;

		public override void Reinit()
		{
			Init(_cellId, _id);
		}

		public void Init(string cellId, string id)
		{
			_lastScreenPrivewType = typeof(ScreenCellPreview);
			_id = id;
			_cellId = cellId;

			_homeButton.Init(BackButtonType.GlobalMap);

			var openCellModel = _cellId == null ? null : _dataCenter.GlobalMapModel.GetOpenCell(_cellId);

			// A rating is passed only for cells without an NPC map, and it is taken from the
			// owner's player rating.
			int? rating = null;
			if (openCellModel.NpcMapId == null)
			{
				rating = _logic.Data.owner.player.rating;
			}

			Init(
				openCellModel.Name,
				openCellModel.Level,
				rating,
				openCellModel.Reward
			);
		}

		protected override int GetWinRating()
		{
			return _logic.Queries.GetWinRating(_cellId);
		}

		protected override Models.PlayerResources GetTotalResources()
		{
			return Models.PlayerResources.Create(_logic.Queries.CalculateCellRewardResourceWithBonus(_cellId));
		}

		protected override void OnAttackButtonClicked()
		{
			GameStateManager.StartCellBattle(_cellId, _id);
		}
	}
}
