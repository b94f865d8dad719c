/*
 * Fills a grid with selectable units, either to recruit at a training ground or to assign units to
 * a clan war squad. Each Init method sets _backAction to the dialog to reopen and gives InitItems
 * a per-item setup that wires the item's events. Picking a unit acts and then calls Back, which
 * reopens the earlier dialog and closes this one. Opening info closes this dialog, and returning
 * from the info screen builds a new instance with the same arguments.
 */
using Rambo.SharedLogic;
using Rambo.Models;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Gui;
using Elravan.Locale;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class UnitSelectDialog : GuiController
	{
		/// <summary>
		/// The grid is padded with coming-soon items up to this count. With 5 unit defs, 3
		/// placeholders are added; with 8 or more, none are added.
		/// </summary>
		private const int MaxUnitTypes = 8;

		[SerializeField]
		UnityEngine.UI.Text _title;
		
		[SerializeField]
		GridLayoutGroup _grid;

		[SerializeField]
		GameObject _itemPrefab;

		[SerializeField] 
		GameObject _comingSoonPrefab;

		Action _backAction;

		public void InitRecruit(TrainingGroundModel trainingGround)
		{
			_backAction = () => _guiManager.Show<TrainingDialog>().Init( _dataCenter.MapModel.GetTrainingGrounds(), trainingGround.ItemId);
			InitItems("training_ground_select_unit_title".TryGet(), ( defId, unitItem ) => 
			  {
				unitItem.InitSquad(_logic, _guiManager, _dataCenter, trainingGround, defId);
				unitItem.TrainingStarted+= ( unitDefId, enough ) =>
			   	{
				// While training is already running, choosing the same unit only goes back and
				// recruits nothing.
				if (trainingGround.State.stateId == "training")
				{
					// Если пытаемся сменить на юнита с другими статами, то спрашиваем подтверждения.
					if (trainingGround.UnitDefId != unitDefId)
					{
						var yesDialog = _guiManager.Show<SimpleDialog>();
						yesDialog.InitYesNoDialog("training_change_label", "training_change_question", "continue_button", "cancel_button");
						yesDialog.OnYesCallback += () =>
						{
							trainingGround.RecruitUnits(unitDefId, !enough);
							Back();
						};
					}
					else
					{
						Back();
					}
				}
				else
				{
					trainingGround.RecruitUnits(unitDefId, !enough);
					Back();
				}
				 
			}; 
			unitItem.InfoClicked += unitDefId =>
			   	{
					var unitDef = _dataCenter.Defs.units[unitDefId];
					var entry = InfoDialogEntry.Create(unitDef, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), trainingGround.ItemId, _logic);
				// The return action opens a new instance because this one is closed right after.
				_guiManager.Show<ResearchItemInfoDialog>().Init(entry, () => {
					_guiManager.Show<UnitSelectDialog>().InitRecruit(trainingGround);
				}, true);
					_guiManager.Close(this);
			};
			});
		}

		public void InitClanWar(int squadId, int attackIndex)
		{
			_backAction = () => _guiManager.Show<ClanWarUnitsDialog>().Init(attackIndex);
			InitItems("clan_war_units_choose_units_title".TryGet(), ( defId, unitItem ) => 
			  {
				unitItem.InitClanWar(_logic, _guiManager, _dataCenter, squadId, attackIndex, defId);
				unitItem.TrainingStarted+= ( unitDefId, enough ) => {
					_logic.Commands.SetClanWarUnits(attackIndex, squadId, defId, !enough );
					Back(); 
				};
				unitItem.InfoClicked += unitDefId => {
					var unitDef = _dataCenter.Defs.units[unitDefId];
					var entry = InfoDialogEntry.Create(unitDef, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId),squadId, _logic);
					_guiManager.Show<ResearchItemInfoDialog>().Init(entry, () => {
							_guiManager.Show<UnitSelectDialog>().InitClanWar(squadId, attackIndex);
					}, true);
					_guiManager.Close(this);
				};
			});
		}
		
		void InitItems(string title, Action<string, UnitSelectItem> initItem)
		{
			_title.text = title;
			
			foreach (string defId in _dataCenter.ResearchModel.GetSortedUnits())
			{
				var unitItem = _itemPrefab.InstantiateInParent<UnitSelectItem>(_grid.transform);
				// Going to the shop closes the dialog directly and skips _backAction.
				unitItem.ShopEntered += Close;
				initItem(defId, unitItem);
			}

			// The padding counts every unit def in _logic.Defs, not the number of items listed
			// above.
			for (int i = _logic.Defs.units.Count; i < MaxUnitTypes; i++)
			{
				var unitItem = _comingSoonPrefab.InstantiateInParent<ComingSoonItem>( _grid.transform );
				unitItem.Init( );
			}
		}

		/// <summary>
		/// _backAction is set only by InitRecruit or InitClanWar, so one of them must run before
		/// Back is used.
		/// </summary>
		public void Back()
		{
			_backAction();
			Close();
		}
	}
}
