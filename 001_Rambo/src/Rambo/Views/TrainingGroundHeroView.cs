/*
 * Shows the hero assigned to one training ground's squad, along with its floating menu. The owning
 * TrainingGroundView must call Init first. After that it sets HeroId whenever the squad's units
 * change, and each change loads the hero model, subscribes to the hero's death and level events,
 * and rebuilds the menu's labels and buttons. While the hero is dead, a coroutine refreshes the
 * speed-up price once a second. SwitchState decides whether boosting is grayed out and records a
 * reason, which the boost button then shows as an alert.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.queries;
using UnityEngine;
using System;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;

namespace Rambo.Views
{
	class TrainingGroundHeroView : MapItemBase
	{
		[SerializeField] private LocationMapItemMenuManager _menuManager;

		[SerializeField] private Transform _heroContainer;
		[SerializeField] private Vector3 _bottomGuiAnchor;
		[SerializeField] private Vector3 _topGuiAnchor;

		/// <summary>
		/// Built in Init; HeroId and RemoveHero both use it, so Init has to run before either.
		/// </summary>
		private HeroLoader _heroLoader;
		private GuiManager _guiManager;
		private int _trainingGroundId;
		private TrainingGroundView _trainingGroundView;

		/// <summary>
		/// Set by SwitchState when the hero can neither boost nor fuse; while it is non-null, the
		/// boost click shows this text instead of opening the dialog.
		/// </summary>
		private string _heroMaxLevelReason;
		private HeroModel _hero;
		/// <summary>
		/// The single running TickHeroDeath coroutine, if any. SetupButtons and RemoveHero stop it
		/// before they replace it or drop the hero.
		/// </summary>
		private Coroutine _heroDeathCoroutine;
		/// <summary>
		/// Set by OnApplicationQuit so that OnDestroy can skip hero teardown during shutdown.
		/// </summary>
		private bool _quitting;

		protected override MapItemMenuManager MenuManager
		{
			get { return _menuManager; }
		}

		protected override void CreateMenuManager()
		{
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
		{
		}

		[UsedImplicitly]
		public void Init(int trainingGroundId, TrainingGroundView trainingGroundView, CommonMapItemSettings commonSettings, DataCenter dataCenter, GuiManager guiManager)
		{
			_moveable = false;
			_trainingGroundId = trainingGroundId;
			_trainingGroundView = trainingGroundView;
			_guiManager = guiManager;

			_dataCenter = dataCenter;
			_dataCenter.SquadsModel.SquadChanged += OnSquadChanged;

			_heroLoader = new HeroLoader(dataCenter, _heroContainer, true);

			_menuManager.Init(commonSettings, DynamicCanvas.Instance, transform);
			_menuManager.SetTopGuiAnchor(_topGuiAnchor);
			_menuManager.SetBottomGuiAnchor(_bottomGuiAnchor);
			_menuManager.ShowMenu(IsThisSelected);
		}

		/// <summary>
		/// Null when no hero is shown. The setter returns early only when a hero is already shown
		/// with the same id; setting null twice still runs RemoveHero and rebuilds the menu.
		/// </summary>
		public int? HeroId
		{
			get { return _hero != null ? _hero.Id : (int?)null; }
			set
			{
				if (HeroId.HasValue && HeroId == value)
					return;

				// Unsubscribes from the previous hero and unloads its model before _hero is
				// overwritten, so events from the old hero cannot reach this view.
				RemoveHero();

				_hero = _dataCenter.HeroesModel.GetHero(value);
				if (_hero != null)
				{
					var heroDefId = _dataCenter.Data.self.heroes[_hero.Id].defId;
					_heroLoader.LoadHero(heroDefId);

					UpdateDeathProgressBar(_hero);
					_hero.Data.deathEndTimeChanged += OnHeroDeathEndTimeChanged;
					_hero.Data.levelChanged += OnHeroLevelChanged;
				}

				SetupButtons(_hero);
				SetupLabels(_hero);
			}
		}

		/// <summary>
		/// With no hero, shows only the choose-hero prompt. Otherwise shows the name, the level,
		/// and optionally a skill description.
		/// </summary>
		private void SetupLabels([CanBeNull] HeroModel hero)
		{
			if (hero == null)
				_menuManager.SetupLabels(Locale.TryGet("choose_squad_hero"), null, null, null, null);
			else
			{
				HeroSkillDef heroSkillDef;
				string skillDescription = null;
				// The description appears only for "attack" skills whose unit-boost effect applies
				// to every unit (a null unitId) or to the unit type this ground trains.
				if (_dataCenter.Defs.heroSkills.TryGetValue(hero.Def.skillId, out heroSkillDef) && heroSkillDef.type == "attack")
				{
					var boostEffect = heroSkillDef.effects.FirstOrDefault(s => s.unitBoost != null);
					// skip display when skill is disabled in this trainingground
					if (boostEffect != null && (boostEffect.unitBoost.unitId == null || boostEffect.unitBoost.unitId == _dataCenter.Data.self.squads[_trainingGroundId].units.defId))
						skillDescription = hero.GetSkillDescription(true);
				}

				// The stored level is zero-based: a data level of 0 is displayed as level 1.
				_menuManager.SetupLabels(Locale.TryGet(hero.Def.name), Locale.TryGet("formated_level", (hero.Data.level + 1)), skillDescription, null, null);
			}
		}

		/// <summary>
		/// Info is offered with any hero, and either SpeedUp (dead) or BoostHero (alive).
		/// ChangeHero is always added, even when there is no hero.
		/// </summary>
		private void SetupButtons([CanBeNull] HeroModel hero)
		{
			if (_heroDeathCoroutine != null)
			{
				StopCoroutine(_heroDeathCoroutine);
				_heroDeathCoroutine = null;
			}

			var buttons = new Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction>();
			if (hero != null)
			{
				buttons[CanvasButtonType.Info] = OnHeroInfoClick;

				if (hero.Dead)
				{
					buttons[CanvasButtonType.SpeedUp] = OnHeroDeathSpeedup;
					_heroDeathCoroutine = StartCoroutine(TickHeroDeath());
				}
				else
				{
					buttons[CanvasButtonType.BoostHero] = OnBoostHeroClick;
				}
			}
			
			buttons[CanvasButtonType.ChangeHero] = OnChangeSquadHeroClick;
			_menuManager.InitButtons(buttons);
		}

		private void UpdateSpeedupCost()
		{
			var resCount = _hero.CalculateSpeedUpCost().GetResource("real");
			_menuManager.SetExtraButtonInfo(CanvasButtonType.SpeedUp, resCount.ToString());
		}

		/// <summary>
		/// Polls the hero's Dead flag rather than a timer, and clears its own handle when the hero
		/// revives.
		/// </summary>
		private IEnumerator TickHeroDeath()
		{
			while (_hero.Dead)
			{
				UpdateSpeedupCost();
				yield return new WaitForSeconds(1.0f);
			}

			_heroDeathCoroutine = null;
		}

		private void OnHeroLevelChanged(int a)
		{
			SetupLabels(_hero);
		}

		private void OnSquadChanged(int itemId, SquadModel squad)
		{
			if (itemId != _trainingGroundId)
				return;
			SetupLabels(_hero);
		}

		private void OnHeroDeathSpeedup()
		{
			_guiManager.ShowHeroSpeedupDialog(_hero);
		}

		private void OnBoostHeroClick()
		{
			if (_heroMaxLevelReason != null)
			{
				_guiManager.ShowAlert(_heroMaxLevelReason);
				return;
			}
			var dialog = BoostHeroDialog.TryCreate(_dataCenter, _guiManager, DisplayMode.Unique);
			if (dialog != null)
				dialog.Init(_hero.Id);
		}
		private void OnHeroInfoClick()
		{
			_guiManager.Show<InfoHeroDialog>(DisplayMode.Unique).Init(_hero.Id, _dataCenter.HeroesModel.Heroes.Select(h => h.Value.Data));
		}

		private void OnChangeSquadHeroClick()
		{
			var selectDialog = _guiManager.Show<ScreenHeroSelect>(DisplayMode.Normal);
			var actionData = new HeroActionData {Type = HeroActionType.Squad, SquadId = _trainingGroundId };
			selectDialog.Init(actionData); // open screen
		}

		/// <summary>
		/// Looks the hero up again by id and rebuilds both the bar and the buttons, so a revival
		/// swaps SpeedUp back to BoostHero.
		/// </summary>
		private void OnHeroDeathEndTimeChanged(double? a)
		{
			var hero = _dataCenter.HeroesModel.GetHero(_hero.Id);
			UpdateDeathProgressBar(hero);
			SetupButtons(hero);
		}

		/// <summary>
		/// When the hero is alive, it removes the bar and reapplies units-menu visibility based on
		/// the parent ground's selection.
		/// </summary>
		private void UpdateDeathProgressBar(HeroModel hero)
		{
			if (hero.Dead)
				AddDeathProgressBar(hero);
			else
			{
				_menuManager.RemoveTimeProgressBar();
				_guiManager.TryGet<ScreenLocal>(screen => screen.TrySetUnitsMenuVisible(_trainingGroundView.IsThisSelected));
			}
		}

		private void AddDeathProgressBar(HeroModel hero)
		{
			var deathTime = hero.GetElapsedDeathTime();
			_menuManager.AddTimeProgressBar(hero.DeadDuration, deathTime, "hero");
		}

		private void RemoveHero()
		{
			_heroLoader.RemoveHero();
			_menuManager.RemoveTimeProgressBar();

			if (_heroDeathCoroutine != null)
			{
				StopCoroutine(_heroDeathCoroutine);
				_heroDeathCoroutine = null;
			}

			if (_hero != null)
			{
				_hero.Data.deathEndTimeChanged -= OnHeroDeathEndTimeChanged;
				_hero.Data.levelChanged -= OnHeroLevelChanged;
				_hero = null;
			}
		}

		/// <summary>
		/// Boost is grayed out when MercenaryCenterLevel is null, since null becomes -1 and -1 is
		/// below 0. It is also grayed out when the level exists but the hero can neither boost nor
		/// fuse; in that case limitBy supplies the reason text.
		/// </summary>
		public override void SwitchState(bool clear = false)
		{
			base.SwitchState(clear);
			_guiManager.TryGet<ScreenLocal>(screen => screen.TrySetUnitsMenuVisible(IsThisSelected));

			if (_hero != null)
			{
				_heroMaxLevelReason = null;

				const int minTCLevel = 0;
				bool disabled = _dataCenter.PlayerModel.MercenaryCenterLevel.GetValueOrDefault(-1) < minTCLevel;

				ReturnType_getMaxHeroLevel limitBy;
				if (!disabled && !_hero.CanBoost(out limitBy) && !_hero.CanFuse())
				{
					_heroMaxLevelReason = BoostHeroDialog.GetMaxHeroLevelReason(limitBy);
					disabled = true;
				}
				_menuManager.GrayOutButton(CanvasButtonType.BoostHero, disabled);
			}

			_menuManager.ShowMenu(IsThisSelected);
		}

		void OnApplicationQuit()
		{
			_quitting = true;
		}

		/// <summary>
		/// Unsubscribing from squad changes always happens, but on application quit the hero
		/// cleanup is skipped.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();

			_dataCenter.SquadsModel.SquadChanged -= OnSquadChanged;
			if (_quitting)
				return;

			RemoveHero();
		}
	}
}
