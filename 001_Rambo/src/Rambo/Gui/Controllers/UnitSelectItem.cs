/*
 * A single unit option in a training picker. InitSquad, used for a training ground, and
 * InitClanWar, used for a clan war squad, both go through InitCommon to store the cost, show the
 * count and price, and start an asynchronous icon load. They then check restrictions and room, and
 * may switch the item to a disabled message. Train either plays an "Exclaim" animation on that
 * message or hands the cost to ResourceSpendTool, whose callback raises TrainingStarted. OnDestroy
 * clears the events.
 */
using System;
using Elravan.Locale;
using Elravan.Common.Resources;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.queries;
using elravan.clientapi;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Tools;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers {
	public class UnitSelectItem : MonoBehaviour {
		public event Action<string, bool> TrainingStarted;
		public event Action<string> InfoClicked;
		public event Action ShopEntered;

		[SerializeField] private SpecialButton _mainButton;
		[SerializeField] private Image _unitIcon;
		[SerializeField] private GameObject _unitSpaceBlock;
		[SerializeField] private Text _unitSpace;
		[SerializeField] private GameObject _priceAndTimeBlock;
		[SerializeField] private Text _restriction;
		[SerializeField] private Text _price;
		[SerializeField] private Text _trainTime;
		[SerializeField] private Material _desaturationMaterial;

		private string _unitDefId;
		private DataCenter _dataCenter;
		private PlayerResources _cost;
		private GuiManager _guiManager;
		/// <summary>
		/// A non-null value marks the item as disabled; Train checks it.
		/// </summary>
		private string _restrictionMsg;

		public void InitSquad(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, TrainingGroundModel trainingGround, string unitDefId) {
			UnitDef unitDef = logic.Defs.units[unitDefId];

			// Integer division of free capacity by unit size: capacity 20 and requiredSpace 3 give
			// 6. If the ground already holds 4 of the same unit, squadCount becomes 2.
			int squadCount = trainingGround.CalculateCapacity() / unitDef.requiredSpace;
			// In case where training ground is busy with selected unit we have to include already trained soldiers.
			if (trainingGround.UnitDefId == unitDefId) {
				squadCount -= trainingGround.CalculateUnitCount();
			}

			InitCommon(guiManager, dataCenter, unitDefId, unitDef, trainingGround.CalculateUnitRecruitCost(unitDefId), squadCount);

			int subLevel = _dataCenter.ResearchModel.GetUnitLevel(unitDefId);
			// Per-unit duration at the researched level times the squad size; a zero or negative
			// result is shown as "0".
			long trainTime = unitDef.levels[subLevel].trainDuration * squadCount;
			_trainTime.text = trainTime > 0 ? Converter.MsToFormatedString(trainTime) : "0";

			RestrictionFlags flags;
			if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(unitDef.restriction, out flags)) {
				// Checked in order: room, a fill already running for this unit, then
				// affordability. A shortage of resources only colours the price red and leaves the
				// item clickable.
				if (squadCount <= 0) {
					SetDisabled(trainingGround.UnitDefId != unitDefId ? Locale.TryGet("training_ground_not_enough_room") : Locale.TryGet("training_ground_already_full"));
				} else if (trainingGround.State.stateId == "training" && trainingGround.UnitDefId == unitDefId) {
					SetDisabled(Locale.TryGet("training_ground_is_filling"));
				} else if (!_dataCenter.PlayerModel.IsResourcesEnough(_cost)) {
					_price.color = new Color(0.62f, 0.10f, 0.05f);
				}
			} else if ((flags & RestrictionFlags.HeadquartersLevel) == RestrictionFlags.HeadquartersLevel) {
				SetDisabled(Locale.TryGet("need_to_upgrade_headquarters", unitDef.restriction.headquarterLevel + 1));
			}
		}

		/// <summary>
		/// The squad is looked up by attack index, then by squad id; it stays null if either key is
		/// missing.
		/// </summary>
		public void InitClanWar(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, int squadId, int attackIndex, string unitDefId) {

			ClanWarSquad squad = null;
			if (logic.Data.self.clanWarSquads != null && logic.Data.self.clanWarSquads.TryGetValue(attackIndex, out DispatchingDictionary<int, ClanWarSquad, ClanWarSquad> clanWarSquad) ) {
				clanWarSquad.TryGetValue(squadId, out squad);
			}

			UnitDef unitDef = logic.Defs.units[unitDefId];
			ReturnType_calculateClanWarUnitRecruit calulation = logic.Queries.CalculateClanWarUnitRecruit(attackIndex, squadId, unitDefId);
			InitCommon(guiManager, dataCenter, unitDefId, unitDef, PlayerResources.Create(calulation.cost), calulation.count);

			RestrictionFlags flags;
			if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(unitDef.restriction, out flags)) {

				// An existing squad with an empty unit list is not disabled even when the computed
				// count is zero or less.
				bool squadHasNoUnits = squad != null && squad.units != null && squad.units.count == 0;

				if (calulation.count <= 0 && !squadHasNoUnits ) {
					// "Already full" is used only when the squad holds this same unit; otherwise
					// the message is "not enough room".
					SetDisabled(squad == null || squad.units == null || squad.units.defId != unitDefId ? Locale.TryGet("training_ground_not_enough_room") : Locale.TryGet("training_ground_already_full"));
				} else if (!_dataCenter.PlayerModel.IsResourcesEnough(_cost)) {
					_price.color = new Color(0.62f, 0.10f, 0.05f);
				}
			} else if ((flags & RestrictionFlags.HeadquartersLevel) == RestrictionFlags.HeadquartersLevel) {
				SetDisabled(Locale.TryGet("need_to_upgrade_headquarters", unitDef.restriction.headquarterLevel + 1));
			}
		}

		private void InitCommon(GuiManager guiManager, DataCenter dataCenter, string unitDefId, UnitDef unitDef, PlayerResources cost, int count) {
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_unitDefId = unitDefId;
			_mainButton.TutorialName = "UnitSelect-" + unitDefId;

			_cost = cost;
			// Only the "bucks" amount is shown, and a negative value is clamped to 0.
			int bucks = _cost.GetResource("bucks");
			_price.text = (bucks >= 0 ? bucks : 0).ToString();
			_unitSpace.text = count.ToString();

			IResource<Sprite> icon = ResourceStorage.Instance.Get<Sprite>(unitDef.icon);
			// The sprite arrives through the callback; SetTexture also enables the image, which
			// may happen after Init returns.
			icon.GetAsset(SetTexture);
		}

		private void SetDisabled(string message) {
			_restrictionMsg = message;
			_restriction.gameObject.SetActive(true);
			_restriction.text = _restrictionMsg;
			_priceAndTimeBlock.SetActive(false);
			_unitSpaceBlock.SetActive(false);
			_unitIcon.material = _desaturationMaterial;
		}

		private void SetTexture(Sprite sprite) {
			_unitIcon.sprite = sprite;
			_unitIcon.enabled = true;
		}

		/// <summary>
		/// A disabled item never spends resources; it only animates its message.
		/// </summary>
		public void Train() {
			if (_restrictionMsg != null) {
				Animator animator = _restriction.GetComponent<Animator>();
				if (animator != null) {
					animator.Play("Exclaim");
				} else {
					Debug.LogWarning("Animator should be defined to play animation");
				}
				return;
			}

			// StartTraining is the continuation. It forwards the enough flag to TrainingStarted
			// and ignores the builders flag. ShopEntered is passed through as the shop callback.
			ResourceSpendTool.Process(_cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, StartTraining, ShopEntered);
			
		}

		private void StartTraining(bool enough, bool builders) {
			if (TrainingStarted != null) {
				TrainingStarted(_unitDefId, enough);
			}
		}

		public void Info() {
			if (InfoClicked != null) {
				InfoClicked(_unitDefId);
			}
		}

		/// <summary>
		/// Clearing the events drops subscribers' references when the item is destroyed.
		/// </summary>
		private void OnDestroy() {
			TrainingStarted = null;
			InfoClicked = null;
			ShopEntered = null;
		}
	}
}
