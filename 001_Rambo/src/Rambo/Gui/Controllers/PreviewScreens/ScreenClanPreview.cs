/*
 * Shows a clan-war preview of either an enemy clan's carrier (no user id) or one of that clan's
 * players. It decides whether the units row and attack button appear from the current user's war
 * membership, their attacks left for the war stage, and the war period. The static PreInit stores
 * the target so Reinit can rebuild the screen through Init. Init subscribes to the user's clan-war
 * squad dictionaries, and every change there reruns SetupUnits. SetupUnits rebuilds the squad
 * slots, the add-squad button and the attack button's gray state, and Dispose removes those
 * subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
using elravan.clientapi;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.PreviewScreens
{
	public class ScreenClanPreview : ScreenPreview
	{
		[SerializeField] private Button _addSquadButton;
		[SerializeField] private GameObject _attackPriceObject, _attackUnavailableText;
		/// <summary>
		/// Static, so it survives between screen instances; an empty value means the carrier is
		/// being previewed.
		/// </summary>
		private static string _userId;

		private bool _isCarrier, _isEnemyCarrier;
		private List<SquadModel> _squads;
		private bool _attackButtonIsGrayed;
		private bool _isEnemyCarrierDestroyed;

		/// <summary>
		/// Must run before Reinit, which reads these static fields.
		/// </summary>
		public static void PreInit(string clanId, string userId, BackButtonType backType)
		{
			_id = clanId;
			_userId = userId;
			_backButtonType = backType;
			_lastScreenPrivewType = typeof(ScreenClanPreview);
		}

		private static BackButtonType _backButtonType;

		public ScreenClanPreview()
		{
		}

		public override void Reinit()
		{
			Init(_id, _userId, _backButtonType);
		}
		
		private void Init(string clanId, string userId, BackButtonType backType)
		{
			_id = clanId;
			_userId = userId;
			_isCarrier = string.IsNullOrEmpty(_userId);
			_isEnemyCarrier = _logic.Clan != null && _logic.Clan.war != null && _logic.Clan.war.enemyClanId == _id;
			// A carrier with health at or below zero counts as destroyed, and ShowComponent then
			// hides the attack controls.
			_isEnemyCarrierDestroyed = _logic.Clan != null && _logic.Clan.war != null && _logic.Clan.war.enemyCarrierHealth <= 0;
			_homeButton.Init(backType);

			string playerName = null;
			int? level = null, rating = null;
			BattleRewardAtStake rewards = null;

			if (!_isCarrier)
			{
				playerName = _logic.Data.owner.player.name;
				level = _logic.Queries.GetLevel(_logic.Data.owner.player.exp.GetValueOrDefault());
				rating = _logic.Data.owner.player.rating;
			}
			else if (_isEnemyCarrier && !IsWarMember())
			{
				_attackUnavailableText.SetActive(true);
			}

			ShowComponent(_unitsContainer);
			ShowComponent(_attackButton);
			_attackPriceObject.SetActive(false);
			// Replacing the squads dictionary or changing one of its entries reruns SetupUnits.
			_logic.Data.self.clanWarSquadsChanged += OnClanWarSquadsChanged;
			if (_logic.Data.self.clanWarSquads != null)
				_logic.Data.self.clanWarSquads.ItemChanged += OnSquadChanged;
			Init(playerName, level, rating, rewards);
		}

		private void SetupAttackButton()
		{
			// A hidden button is left as it is, without graying or resetting.
			if (!_attackButton.gameObject.activeInHierarchy) return;
			if (_dataCenter.ClanManager.GetCurrentSquads() == null)
			{
				// The flag keeps the gray effect from being applied twice.
				if (_attackButtonIsGrayed)
					return;
				GuiEffect.GrayEffect(_attackButton.gameObject);
				_attackButtonIsGrayed = true;
			}
			else
			{
				GuiEffect.Reset(_attackButton.gameObject);
				_attackButtonIsGrayed = false;
			}
		}

		private bool IsWarMember()
		{
			return _logic.Clan != null && _logic.Clan.war != null && _logic.Clan.war.members.ContainsKey(_logic.Data.self.userId);
		}

		private void ShowComponent(Component component)
		{
			if (!IsWarMember())
			{
				component.gameObject.SetActive(false);
				return;
			}
			// Shown only for a player view or an enemy carrier that still has health; any other
			// case hides it.
			if (!string.IsNullOrEmpty(_userId) || (_isEnemyCarrier && !_isEnemyCarrierDestroyed))
			{
				int attackLeft = 0;
				// attacksLeft is indexed by the current war stage; a null table counts as zero
				// attacks.
				if (_logic.Clan.war.members[_logic.Data.self.userId].attacksLeft != null)
					attackLeft =
						_logic.Clan.war.members[_logic.Data.self.userId].attacksLeft[
							_logic.Clan.war.stage];

				if (_isCarrier)
				{
					component.gameObject.SetActive(!_logic.Clan.war.IsScout() && attackLeft > 0);
				}
				else
				{
					var isMyEnemy = _logic.Clan.members.ContainsKey(_userId);
					// For a player view, the player must not be in the user's own clan and
					// attacksLeft must be above 0. Buttons also need the second period, so in the
					// first period the units row can show while the attack button stays hidden.
					component.gameObject.SetActive(!isMyEnemy && (_logic.Clan.war.IsSecondPeriod() || !(component is Button)) && attackLeft > 0);
				}
			}
			else
				component.gameObject.SetActive(false);
		}

		protected override void SetupUnits()
		{
			if (!_unitsContainer.gameObject.activeSelf)
				return;
			// The add-squad button is kept when the container is cleared, because it is reused
			// below.
			_unitsContainer.transform.RemoveAllChildren(s => s != _addSquadButton.gameObject);
			base.SetupUnits();
			var squadSlots = _unitsContainer.GetComponentsInChildren<PreviewSquadElement>();
			foreach (var slot in squadSlots)
			{
				var button = slot.GetComponent<Button>();
				if (button != null) button.interactable = true;
				slot.Clicked += ShowClanWarUnitsDialog;
			}
			int attackNumber = _dataCenter.ClanManager.GetAttackNumber();
			var hasSquad = _logic.Data.self.clanWarSquads != null && _logic.Data.self.clanWarSquads.ContainsKey(attackNumber);
			// A squad for the current attack number counts only if each entry has a hero and at
			// least one unit.
			if (hasSquad)
			{
				if (_logic.Data.self.clanWarSquads[attackNumber].Values.Any(squad => !squad.heroId.HasValue || squad.units == null || squad.units.count <= 0))
				{
					hasSquad = false;
				}
			}
			// The add button sits at the container's right edge (x equals sizeDelta.x).
			if (squadSlots.Length < _logic.Data.self.squads.Count || !hasSquad)
			{
				_addSquadButton.gameObject.SetActive(true);
				_addSquadButton.transform.localPosition = new Vector3(_unitsContainer.sizeDelta.x,0);
				// Assigning a new event drops earlier listeners, so repeated calls don't stack
				// clicks.
				var addBtnClickedEvent = new Button.ButtonClickedEvent();
				addBtnClickedEvent.AddListener(ShowClanWarUnitsDialog);
				_addSquadButton.onClick = addBtnClickedEvent;
			}
			else
				_addSquadButton.gameObject.SetActive(false);

			SetupAttackButton();
		}
		
		private void ShowClanWarUnitsDialog()
		{
			_guiManager.Show<ClanWarUnitsDialog>().Init();
		}

		protected override IEnumerable<SquadModel> GetSquads()
		{
			var num = _dataCenter.ClanManager.GetAttackNumber();
			if (_logic.Data.self.clanWarSquads != null)
			{
				// Removing the handler before adding it keeps exactly one subscription on each
				// call.
				_logic.Data.self.clanWarSquads.ItemChanged -= OnSquadChanged;
				_logic.Data.self.clanWarSquads.ItemChanged += OnSquadChanged;
				if (_logic.Data.self.clanWarSquads.ContainsKey(num))
				{
					_logic.Data.self.clanWarSquads[num].ItemChanged -= OnSqChanged;
					_logic.Data.self.clanWarSquads[num].ItemChanged += OnSqChanged;
					// Earlier models are disposed first; each new model's callback reruns
					// SetupUnits.
					DisposeSquadModels();
					_squads =
						_logic.Data.self.clanWarSquads[num].Select(
							s => new SquadModel(_dataCenter.HeroesModel, s.Value, s.Key, sq => SetupUnits())).ToList();
					return _squads;
				}
			}
			return new SquadModel[0];
		}

		private void OnSqChanged(int id, ClanWarSquad squad)
		{
			SetupUnits();
		}

		private void OnSquadChanged(int id, Dictionary<int, ClanWarSquad> squads)
		{
			SetupUnits();
		}

		private void OnClanWarSquadsChanged(DispatchingDictionary<int, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>, DispatchingDictionary<int, ClanWarSquad, ClanWarSquad>> dispatchingDictionary)
		{
			SetupUnits();
		}

		protected override void OnAttackButtonClicked()
		{
			// With no current squads, the composition dialog opens instead of a battle.
			if(_dataCenter.ClanManager.GetCurrentSquads() == null)
				ShowClanWarUnitsDialog();
			else
				GameStateManager.StartClanBattle(_userId, _id);
		}

		private void DisposeSquadModels()
		{
			if (_squads == null) return;
			foreach (var sModel in _squads)
				sModel.Dispose();
			_squads = null;
		}

		public override void Dispose()
		{
			DisposeSquadModels();

			_logic.Data.self.clanWarSquadsChanged -= OnClanWarSquadsChanged;
			if (_logic.Data.self.clanWarSquads != null) {
				_logic.Data.self.clanWarSquads.ItemChanged -= OnSquadChanged;
				
				// GetSquads may have subscribed to several attack numbers over time, so every
				// entry is unsubscribed.
				foreach (var clanWarSquadses in _logic.Data.self.clanWarSquads.Values)
				{
					clanWarSquadses.ItemChanged -= OnSqChanged;
				}
				var num = _dataCenter.ClanManager.GetAttackNumber();
				if(_logic.Data.self.clanWarSquads.ContainsKey(num))
				{
					_logic.Data.self.clanWarSquads[num].ItemChanged -= OnSqChanged;
				}
			}
			base.Dispose();
		}
	}
}
