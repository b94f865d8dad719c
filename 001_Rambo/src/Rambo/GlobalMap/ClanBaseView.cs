/*
 * View for the clan base cell that offers three actions and shows an empty-base prefab until the
 * clan has a carrier. Init subscribes to the model's ClanBaseCreated, so the object is rebuilt
 * with the normal prefab once the clan gets a map. The repair, clan and restore-carrier actions
 * first return to the home state and then, in the callback, focus the dock slot or open the
 * matching dialog. Going to an existing carrier skips the return home. The popup initializer later
 * narrows the three buttons to one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using Elravan.Common;

using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Clans;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Models;
using Rambo.Fx;

using lanvetor.rambo.defData;



namespace Rambo.GlobalMap
{
	public class ClanBaseView : GlobalMapItemView
	{

		public override void Init(GlobalMapItem model, DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
		{
			base.Init(model, dataCenter, guiManager, tickScheduler);
			// Init expects a ClanBaseMapItem model, because the as-cast yields null for any other
			// item type.
			var clanBaseMapItem = _model as ClanBaseMapItem;
			clanBaseMapItem.ClanBaseCreated += OnCarrierCreated;
		}

		private void OnCarrierCreated()
		{
			// HasCarrier is now true, so GetPrefabId returns the base prefab instead of the empty
			// one.
			CreateObject(GetPrefabId());
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			buttons.Add(CanvasButtonType.Repair, RepairDock);
			buttons.Add(CanvasButtonType.Clan, CreateClan);
			buttons.Add(CanvasButtonType.GoHome, GoToCarrier);
		}

		private void RepairDock()
		{
			GameStateManager.ReturnHome(() => {
				var slots = _dataCenter.MapModel.GetSlotsWithType("dock");
				// Only the first dock slot is used. If no dock slot exists, nothing is focused or
				// clicked.
				if (slots.Count > 0) {
					var slotInfo = slots[0];
					var pos = _dataCenter.LocationView.LevelData.GetSlotPosition(slotInfo.Id).position;
					Common.CameraManager.Instance.SetLookPoint(pos);
					_dataCenter.MapView.GetDockSlot().OnClick();
				}
			});
		}

		private void GoToCarrier()
		{
			if (((ClanBaseMapItem) _model).HasCarrier())
			{
				((ClanBaseMapItem)_model).GoToCarrier();
			}
			else
			{
				GameStateManager.ReturnHome(() => {
					_guiManager.Show<RestoreCarrierDialog>().Init();
				});
			}
		}

		private void CreateClan()
		{
			GameStateManager.ReturnHome(() => {
				_guiManager.Show<ClanDialog>().Init();
			});
		}

		protected override string GetPrefabId()
		{
			// Without a carrier, the cell's def supplies emptyPrefabId, so the model's Def must be
			// a GlobalMapCellClanBaseDef.
			if (!((ClanBaseMapItem) _model).HasCarrier())
			{
				return ((GlobalMapCellClanBaseDef) _model.Def).emptyPrefabId;
			}
			else
			{
				return base.GetPrefabId();
			}
		}
		
		protected override IPopupInitializer CreatePopupInitializer()
		{
			return _model == null ? null : new ClanBaseMapItemPopupInitializer(_model, _dataCenter, DynamicCanvas.CanvasRect.size);
		}
	}
}
