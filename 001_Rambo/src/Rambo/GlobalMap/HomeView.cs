using System.Collections.Generic;
using Rambo.Gui.Canvases;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// World map view of a cell the player holds and keeps seeing: the player's base, or a mine
	/// the player took. Its one action takes the player there; a mine shows it in the mine's
	/// popup, the base in the cell popup.
	/// </summary>
	public class HomeView : GlobalMapItemView
	{
		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			buttons.Add(CanvasButtonType.GoHome, GoThere);
		}

		protected override IPopupInitializer CreatePopupInitializer()
		{
			return _model.Def is GlobalMapCellMineDef ? new MineMapItemPopupInitializer(_model, _dataCenter, DynamicCanvas.CanvasRect.size) : base.CreatePopupInitializer();
		}

		private void GoThere()
		{
			if (_model.Def is GlobalMapCellMineDef)
			{
				GameStateManager.GoToMine(_model.PlayerMapId, _model.CellId);
			}
			else
			{
				GameStateManager.ReturnHome();
			}
		}
	}
}
