/*
 * Shows the details of one hero. Each time a hero is shown it rebuilds a grid of stat rows
 * (fusion, level, attack, health, speed or squad position, range, recommended use), sets the skill
 * text, loads a 3D preview and sets up the level and place buttons. The id-based Init stores the
 * hero list, subscribes to TopChanged and sets up the prev/next buttons, then SetHero finds the
 * hero and calls the private Init that fills the dialog. Prev/next call SetHero again with a
 * neighbouring id from a sorted list of owned heroes. Close and Dispose destroy the preview, and
 * Dispose also unsubscribes from TopChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers {
	public class InfoHeroDialog : GuiController {

		[SerializeField]
		private Vector3 _previewItemRotation;

		[SerializeField]
		private GridLayoutGroup _grid;

		[SerializeField]
		private GameObject _statsItemPrefab;

		[SerializeField]
		private GameObject _fusionItemPrefab;

		[SerializeField]
		private Text _title;

		[SerializeField]
		private Image _icon;

		[SerializeField]
		private Image _skillBackground;

		[SerializeField]
		private Text _skillDescription;

		[SerializeField]
		private GameObject _prevButton;

		[SerializeField]
		private GameObject _nextButton;

		[SerializeField]
		private GameObject _previewRendererPrefab;

		[SerializeField]
		private RectTransform _imageRect;

		[SerializeField]
		private Button _levelButton;

		[SerializeField]
		private Button _placeButton;

		[SerializeField]
		private ButtonHelpTooltip _buttonHelpTooltip;

		[SerializeField]
		private GameObject _spinner;

		[SerializeField]
		private SpritesMap _spritesMap;

		/// <summary>
		/// -1 means no owned hero is selected, and IsOwnHero then returns false.
		/// </summary>
		private int _heroId = -1;
		private PreviewRenderer _previewRenderer;
		/// <summary>
		/// SetHero searches this collection by heroId, including for ids reached through the
		/// prev/next buttons.
		/// </summary>
		private IEnumerable<Hero> _heroes;
		private HeroActionData _heroActionData;
		/// <summary>
		/// Owned hero ids in HeroItemsComparer order, set only when the prev/next buttons are
		/// shown.
		/// </summary>
		private List<int> _sortedHeroes;
		/// <summary>
		/// Passed unchanged to placement as ReplacingHeroId.
		/// </summary>
		private int? _replacingHeroId;

		public void Init(int heroId, IEnumerable<Hero> heroes, bool showNextPrevButtons = false, int? replacingHeroId = null) {
			_heroes = heroes;
			_replacingHeroId = replacingHeroId;
			_guiManager.TopChanged += OnTopChanged;
			InitializeScrollButtons(showNextPrevButtons);
			SetHero(heroId, _heroes);
		}

		/// <summary>
		/// Shows a hero by definition and boost only; a missing boost gives level 0 and fusion 0,
		/// and the place button then depends only on IsOwnHero.
		/// </summary>
		public void Init(string defId, lanvetor.rambo.defData.HeroBoostData boost) {
			_prevButton.SetActive(false);
			_nextButton.SetActive(false);
			Init(defId, boost?.level ?? 0, false, boost?.fusionCounter ?? 0);
		}

		private void Init(string defId, int level, bool isLocaltedOnMap, int fusion) {
			foreach (Transform child in _grid.transform) {
				Destroy(child.gameObject);
			}
			// Destroy takes effect only at the end of the frame, so the old rows are detached now
			// to keep the grid from laying them out next to the new ones.
			_grid.transform.DetachChildren();

			var def = _logic.Defs.heroes[defId];
			// Only owned heroes get an action; when it is null, none of the bonus branches below
			// match.
			if (IsOwnHero) {
				_heroActionData = _dataCenter.HeroesModel.GetHeroAction(_heroId);
			}
			_title.text = Locale.Locale.TryGet(def.name).ToUpper();
			CreateFusionItem(Locale.Locale.TryGet("fusion"), fusion, _logic.Defs.heroFuses.Length);

			var levelMax = _logic.Defs.heroBoostLevels.Length;
			// Level is zero-based, so level 4 with 10 boost levels shows "5/10".
			CreateStatsItem(Locale.Locale.TryGet("level"), _spritesMap.GetSprite("level"), string.Concat(level + 1, "/", levelMax), Locale.Locale.TryGet("tooltip_hero_level", level + 1, levelMax));


			var result = _logic.Queries.CalculateHeroStats(defId, level, fusion);
			
			var baseDamageString = string.Empty;
			// For burst heroes the tooltip shows damage per shot and the reload in seconds, e.g.
			// damage 300, burst 3 and reload 1500 ms give 100 per shot and 1.5 seconds.
			if (def.burst != null) {
				baseDamageString = Locale.Locale.TryGet("tooltip_damage_per_second_burst", result.damage / def.burst.Value, def.burst.Value, Formatter.FloatToString(def.burstReload.Value / 1000f), string.Empty);
			} else {
				baseDamageString = Locale.Locale.TryGet("tooltip_damage_per_second", result.damage, Formatter.FloatToString(def.attackTime / 1000f), string.Empty);
			}

			// Damage
			InfoDetailsIncreaseData damageIncrease = null;
			// The attack row shows DPS from DefTools, while the tooltip above uses the raw
			// result.damage.
			var heroDamage = DefTools.CalculateDPS(def, result.damage);
			
			// Heroes at a base or mine use the HeroDefendDamage perk and squads use
			// HeroAttackDamage; the bonus is DPS times the perk value and shows only if positive,
			// e.g. DPS 200 with perk 0.1 adds 20.
			if (_heroActionData?.Type == HeroActionType.Base || _heroActionData?.Type == HeroActionType.Mine) {
				var damageMulti = heroDamage * (float) _logic.Queries.GetPerksValue("HeroDefendDamage", defId);
				var overDamageBonus = damageMulti;
				if (overDamageBonus > 0) {
					damageIncrease = new HeroSkillIncreaseData(Formatter.SmartRound(overDamageBonus), 0, damageMulti);
				}
			} else if (_heroActionData?.Type == HeroActionType.Squad) {
				var damageMulti = heroDamage * (float) _logic.Queries.GetPerksValue("HeroAttackDamage", defId);
				if (damageMulti > 0) {
					damageIncrease = new HeroSkillIncreaseData(Formatter.SmartRound(damageMulti), 0, damageMulti);
				}
			}
			CreateStatsItem(Locale.Locale.TryGet("attack"), _spritesMap.GetSprite("attack"), Formatter.SplitNumber((long) heroDamage), baseDamageString, damageIncrease);

			// Health
			InfoDetailsIncreaseData healthIncrease = null;
			// Carriers count as defenders for health but not for damage.
			if (_heroActionData?.Type == HeroActionType.Base || _heroActionData?.Type == HeroActionType.Mine || _heroActionData?.Type == HeroActionType.Carrier) {
				// The bonus is what the common defender modifier adds on top of base health, plus
				// the perk share, e.g. health 1000, modifier 1.2 and perk 0.05 give 200 + 50 =
				// 250.
				var bonus = result.health * (float) _logic.Defs.commonVariables.defenderHeroHealthModifier - result.health;
				var overHealthBonus = result.health * (float) _logic.Queries.GetPerksValue("HeroDefendHealth", defId);
				var total = bonus + overHealthBonus;
				if (total > 0) {
					healthIncrease = new HeroSkillIncreaseData(Formatter.SmartRound(total), bonus, overHealthBonus);
				}
			} else if (_heroActionData?.Type == HeroActionType.Squad) {
				var bonus = result.health * (float) _logic.Queries.GetPerksValue("HeroAttackHealth", defId);
				if (bonus > 0) {
					healthIncrease = new HeroSkillIncreaseData(Formatter.SmartRound(bonus), 0, bonus);
				}
			}
			CreateStatsItem(Locale.Locale.TryGet("health"), _spritesMap.GetSprite("health"), Formatter.SplitNumber((long) result.health), Locale.Locale.TryGet("tooltip_unit_health"), healthIncrease);
			
			// Heroes with a squad speed percent show their squad position in place of movement
			// speed.
			if (def.squadSpeedPercent != null) {
				CreateStatsItem(Locale.Locale.TryGet("squad_position"), _spritesMap.GetSprite("speed"), HeroRatingsHelper.GetSquadPosition(def.squadSpeedPercent.Value), Locale.Locale.TryGet("tooltip_hero_squad_position"));
			} else {
				CreateStatsItem(Locale.Locale.TryGet("movement_speed"), _spritesMap.GetSprite("speed"), HeroRatingsHelper.GetMoveSpeedDescription(def.moveSpeed), Locale.Locale.TryGet("tooltip_speed"));
			}
			CreateStatsItem(Locale.Locale.TryGet("attack_range"), _spritesMap.GetSprite("range"), HeroRatingsHelper.GetMoveSpeedDescription(def.attackRange), Locale.Locale.TryGet("tooltip_attack_range"));
			var skill = _logic.Defs.heroSkills[def.skillId];
			// Uses the Color overload, so the value text is tinted by skill type and the row has
			// no icon.
			CreateStatsItem(Locale.Locale.TryGet("recommended_for"), null, Locale.Locale.TryGet("recommended_for_" + skill.type), Locale.Locale.TryGet("tooltip_hero_recommend"), HeroRatingsHelper.GetColorBySkillType(skill.type));
			_skillBackground.sprite = _spritesMap.GetSprite("skill_" + skill.type);
			_skillDescription.text = Locale.Locale.TryGet(skill.desc, DefTools.CalculateSkillPowerForView(_logic, def.skillId, fusion, 0));

			InitializePreview(def.prefabId);

			// Without a mercenaryCenter entry the level button only looks greyed out; its
			// interactable state is set below from IsOwnHero alone.
			if (!_logic.Data.self.levels.ContainsKey("mercenaryCenter")) {
				_levelButton.gameObject.Desaturate(true);
			}

			// Placing is offered only for owned heroes that have no mapItemId.
			_placeButton.gameObject.SetActive(!isLocaltedOnMap && IsOwnHero);
			_levelButton.interactable = IsOwnHero;
			_buttonHelpTooltip.Text = def.tooltipText;

			if (IsOwnHero) {
				var heroModel = _dataCenter.HeroesModel.GetHero(_heroId);
				// After touching the hero model, the hero select screen, if open, refreshes its
				// element for this definition.
				heroModel.Touch(true);
			}

			var heroSelectScreen = _guiManager.TryGet<ScreenHeroSelect>();
			if (heroSelectScreen != null) {
				heroSelectScreen.UpdateElement(defId);
			}
		}

		/// <summary>
		/// The list is built from all owned heroes in HeroesModel, not from the heroes passed to
		/// Init, and the buttons stay hidden when there are fewer than two.
		/// </summary>
		private void InitializeScrollButtons(bool showNextPrevButtons) {
			if (showNextPrevButtons) {
				_sortedHeroes = new List<int>(_dataCenter.HeroesModel.Heroes.Keys);
				if (_sortedHeroes.Count > 1) {
					_sortedHeroes.Sort(new HeroItemsComparer(_dataCenter));
				} else {
					showNextPrevButtons = false;
				}
			}
			_prevButton.SetActive(showNextPrevButtons);
			_nextButton.SetActive(showNextPrevButtons);
		}

		private bool IsOwnHero {
			get { return _heroId != -1 && _logic.Data.self.heroes.ContainsKey(_heroId); }
		}

		private void SetHero(int heroId, IEnumerable<Hero> heroes) {
			_heroId = heroId;
			// _heroId must be set before Init, because Init reads it through IsOwnHero and the
			// action lookup.
			var hero = heroes.FirstOrDefault(h => h.heroId == _heroId);
			var level = hero.level;
			var fusion = hero.fusionCounter;
			Init(hero.defId, level, hero.mapItemId != null, fusion);
		}

		/// <summary>
		/// Closes this dialog first, which destroys the preview. The hero select screen is closed
		/// only when the boost dialog was created.
		/// </summary>
		public void Level() {
			Close();
			var boostDialog = BoostHeroDialog.TryCreate(_dataCenter, _guiManager);
			if (boostDialog != null) {
				boostDialog.Init(_heroId);
				_guiManager.TryGet<ScreenHeroSelect>(screen => screen.Close());
			}
		}

		/// <summary>
		/// Builds a Base action for the current map; at our own mine it adds the map's cell id and
		/// turns off ShowAddHero. CloseAllDialogs is passed as the callback.
		/// </summary>
		public void Place() {
			var heroSelectScreen = _guiManager.TryGet<ScreenHeroSelect>();
			if (heroSelectScreen != null) {
				heroSelectScreen.Close();
			}

			var placeParams = new HeroActionData();
			placeParams.Type = HeroActionType.Base;
			placeParams.MapId = _logic.Data.map.id;
			placeParams.ReplacingHeroId = _replacingHeroId;
			if (GameStateManager.GameState.IsOurMine) {
				placeParams.CellId = _logic.Queries.GetCellIdByMapId(placeParams.MapId);
				placeParams.ShowAddHero = false;
			}

			PlacingHeroController.PlaceHero(_logic, _dataCenter, _guiManager, _heroId, _heroActionData, placeParams, null, _guiManager.CloseAllDialogs);
		}

		public void LeftClicked() {
			OpenNextOrPrevHeroInfoDialog(false);
		}

		public void RightClicked() {
			OpenNextOrPrevHeroInfoDialog(true);
		}

		/// <summary>
		/// Wraps around at both ends: with 3 heroes, next from index 2 gives 0 and previous from 0
		/// gives 2. An id not in the list (-1) goes to 0 on next and to the last hero on previous.
		/// </summary>
		private void OpenNextOrPrevHeroInfoDialog(bool next) {
			var index = _sortedHeroes.IndexOf(_heroId);
			index = next ? index + 1 : index - 1;
			if (index >= _sortedHeroes.Count) {
				index = 0;
			} else if (index < 0) {
				index = _sortedHeroes.Count - 1;
			}
			// Refills this dialog in place rather than opening a new one.
			SetHero(_sortedHeroes[index], _heroes);
		}

		public void FolderClicked() {
		}

		public override void Dispose() {
			DestroyPreview();
			_guiManager.TopChanged -= OnTopChanged;
			_heroes = null;
			base.Dispose();
		}

		public override void Close() {
			DestroyPreview();
			base.Close();
		}

		private void DestroyPreview() {
			// The gameObject check also covers objects Unity has already destroyed, since those
			// compare equal to null.
			if (_previewRenderer != null && _previewRenderer.gameObject != null) {
				Destroy(_previewRenderer.gameObject);
				_previewRenderer = null;
			}
		}

		private void InitializePreview(string prefabId) {
			DestroyPreview();
			_previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>();
			// The renderer drives the spinner through the flag callback and calls OnPreviewLoaded
			// when the model is ready.
			_previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, true, flag => _spinner.SetActive(flag), OnPreviewLoaded);
		}

		private void OnPreviewLoaded(GameObject go) {
			ShowPreview();
		}

		protected override void OnOpened() {
			ShowPreview();
		}

		/// <summary>
		/// Called both on open and on load, so the preview appears after whichever comes last.
		/// </summary>
		private void ShowPreview() {
			if (!_isDialogOpened) {
				return;
			}
			if (_previewRenderer != null) {
				_previewRenderer.Show(true);
				// If the dialog opened before loading finished, the spinner stays on.
				_spinner.SetActive(!_previewRenderer.IsLoaded);
			}
		}

		private void CreateFusionItem(string label, int counter, int max) {
			var item = _fusionItemPrefab.InstantiateInParent<FusionDetailsElement>(_grid.transform);
			item.Init(label, counter, max);
		}

		private InfoDetailsElement CreateStatsItem(string label, Sprite icon, string value, string hint, InfoDetailsIncreaseData increase = null) {
			var item = _statsItemPrefab.InstantiateInParent<InfoDetailsElement>(_grid.transform);
			item.Init(label, icon, value, hint, increase);
			return item;
		}

		/// <summary>
		/// Same as the other overload, then colours the value text.
		/// </summary>
		private void CreateStatsItem(string label, Sprite icon, string value, string hint, Color valueColor) {
			var item = CreateStatsItem(label, icon, value, hint);
			item.SetValueColor(valueColor);
		}

		/// <summary>
		/// Hides the help tooltip when another controller comes to the top, always hides the row
		/// tooltips, and shows the preview only while this dialog is on top.
		/// </summary>
		private void OnTopChanged(GuiControllerBase controller) {
			if (controller != this) {
				_buttonHelpTooltip.Hide();
			}
			var items = _grid.GetComponentsInChildren<InfoDetailsElement>();
			if (items != null) {
				foreach (var item in items) {
					item.HideTooltip();
				}
			}
			if (_previewRenderer != null && GameStateManager.GameState != null) {
				_previewRenderer.gameObject.SetActive(controller == this);
			}
		}
	}
}
