/*
 * Offers to fill every training ground that has free unit slots. Init collects those grounds, sums
 * free slots per unit icon for the grid, and totals the normal and instant prices. Only idle
 * grounds count, and the same idle filter applies again when prices are totalled and when units
 * are recruited. Normal hire goes through ResourceSpendTool with the stored costs. Instant hire
 * opens a cost-checked SimpleDialog whose OK recruits on each idle ground. Both paths refresh the
 * units menus on the global and local screens if they exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Tools;
using lanvetor.rambo.gameData;

using Rambo.Models;
using Elravan.Gui;
using Rambo.Gui.Data;

namespace Rambo.Gui.Controllers
{
	public class StrengthenSquadsDialog : GuiController
	{
		[SerializeField]
		private GameObject _unitTemplate = null;
		[SerializeField]
		private GameObject _unitsGrid =  null;
		[SerializeField]
		private Text _textPrice = null;
		[SerializeField]
		private Text _textInstantPrice = null;

		private TrainingGroundModel[] _trainingGrounds;
		private List<PlayerResources> _costs;

		public void Init()
		{
			// Non-idle grounds stay in this array and are skipped by each loop below.
			_trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>()
				.Where(item => item.EmptyUnitFreeSpace() > 0)
				.ToArray();

			_costs = new List<PlayerResources>();

			var unitsIcons = new Dictionary<string, int>();

			for (int i = 0; i < _trainingGrounds.Length; ++i)
			{
				var item = _trainingGrounds[i];

				if (item.State.stateId != "idle")
					continue;

				var unitsToAdd = item.EmptyUnitFreeSpace();
				// Grounds that share an icon are merged: free slots of 3 and 2 give one grid item
				// showing 5.
				if (!unitsIcons.ContainsKey(item.IconName))
					unitsIcons.Add(item.IconName, unitsToAdd);
				else
					unitsIcons[item.IconName] += unitsToAdd;

				var cost = item.CalculateUnitRecruitCost(false);
				_costs.Add(cost);
			}

			// The normal price is shown in bucks and the instant price in real; any other
			// resources in the totals are not displayed.
			_textPrice.text = Rambo.Utils.Formatter.SplitNumber(GetPrice(false).GetResource("bucks"));
			_textInstantPrice.text = Rambo.Utils.Formatter.SplitNumber(GetPrice(true).GetResource("real"));

			foreach(var entry in unitsIcons)
			{
				var obj = _unitTemplate.InstantiateInParent<StrengthenSquadsDialogUnitItem>(_unitsGrid.transform, false);
				obj.Init(entry.Key, entry.Value);
			}
		}

		public void OnCloseClicked()
		{
			Close();
		}

		public void OnHireButtonClicked()
		{
			StrengthenSquads();
			Close();
		}

		private void StrengthenSquads()
		{
			ResourceSpendTool.Process(_costs.ToArray(), false, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, null, _dataCenter.PlayerModel.Resources, ProcessStrengthenSquads, null);
		}
		private void ProcessStrengthenSquads(bool resourcesEnough, bool hasFreeBuilders)
		{
			// The first argument is the inverse of the enough-resources flag passed back by
			// ResourceSpendTool.
			_logic.Commands.RecruitUnitsToAllSquads(!resourcesEnough, false);
			UpdateTrainUnitsMenu();
		}

		private PlayerResources GetPrice(bool instant)
		{
			var total = new PlayerResources();
			foreach (var item in _trainingGrounds)
			{
				if (item.State.stateId != "idle")
					continue;

				var cost = item.CalculateUnitRecruitCost(instant);
				total += cost;
			}
			return total;
		}

		public void OnInstantlyHireButtonClicked()
		{
			var cost = GetPrice(true);
			int price = cost.GetResource("real");

			var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Dialog, true);
			// The price serves both as the OK button text, shown as a number, and as the format
			// argument for the message.
			dialog.InitOkDialogWithArgs("instantly_hire_title", "instantly_hire_text", price.ToString(), price);
			dialog.InitCostCheck(cost);
			dialog.OnOkCallback += ProcessInstantStrengthenSquads;

			// This dialog closes at once; from here on the confirmation dialog holds the callback
			// and the cost check.
			Close();
		}

		private void ProcessInstantStrengthenSquads()
		{
			// Ground states are checked again when OK is pressed, so a ground that stopped being
			// idle since Init is skipped.
			foreach (var item in _trainingGrounds)
			{
				if (item.State.stateId != "idle")
					continue;

				item.RecruitUnits(item.UnitDefId, false, true);
			}

			UpdateTrainUnitsMenu();
		}

		private void UpdateTrainUnitsMenu()
		{
			_guiManager.TryGet<ScreenGlobal>(screen =>
			{
				screen.UpdateUnitsMenu();
			});

			_guiManager.TryGet<ScreenLocal>(screen =>
			{
				screen.TrySetUnitsMenuVisible(true);
			});
		}
	}
}
