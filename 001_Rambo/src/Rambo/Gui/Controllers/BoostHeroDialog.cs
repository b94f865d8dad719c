/*
 * A Unity dialog for leveling up a hero by sacrificing owned consumables and other heroes (the
 * boost tab), with a second tab whose fuse view is drawn by a HeroFuseController. Init sets the
 * hero, prepares the fuse view and selects a tab; the tab handlers then redraw their content. The
 * boost tab fills a carousel of sacrifice entries, with this class as its item factory. Each
 * selection change asks the logic queries for the resulting level, experience and cost, and stores
 * the selection and cost in fields. Boost and DoBoost later read those fields to run the boost
 * command, so a selection must be evaluated before a boost is applied.
 */
namespace Rambo.Gui.Controllers {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SharedLogic;
	using UnityEngine;
	using UnityEngine.UI;
	using Elravan.Common;
	using Elravan.Gui;
	using Elravan.Locale;
	using Elravan.SharedLogic;
	using Elravan.Server;
	using Utils;
	using Data;
	using Controllers.Elements;
	using Models;
	using Common;
	using Utils.GuiEffect;
	using Tools;
	using Carousel;
	using Battle;
	using Mellano;
	using Mellano.Events;
	using lanvetor.rambo.queries;

	public class BoostHeroDialog : GuiController, ICarouselFactory<BoostHeroDialog.SacrificeEntry> {

		[SerializeField]
		private Transform _heroCardContainer;
		[SerializeField]
		private GameObject _heroCardPrefab;
		[SerializeField]
		private Text _titleText;

		[SerializeField]
		private Transform _sacrificeContainer;
		[SerializeField]
		private GameObject _sacrificeHeroPrefab;
		[SerializeField]
		private PriceElement _priceElement;

		[SerializeField]
		private BoostHeroDialogProgressBar _expProgress;
		[SerializeField]
		private Text _maxLevelLabel;
		[SerializeField]
		private Text _currentExpLabel;

		[SerializeField]
		private Text _currentLevelText;
		[SerializeField]
		private Text _nextLevelText;

		[SerializeField]
		private Text _skillRiseDescText;

		[SerializeField]
		private GameObject _boostResult;
		[SerializeField]
		private GameObject _boostButton;
		[SerializeField]
		private GameObject _boostDisabledButton;

		[SerializeField]
		private GameObject _BoostContent;

		[SerializeField]
		private Text _fuseLockedDescriptionText;

		[SerializeField]
		private CarouselHorizontalScroller _scrollRect;
		[SerializeField]
		private GameObject _notAvailableContainer;
		[SerializeField]
		private Transform _nextButton;
		[SerializeField]
		private Text _notAvailableLabel;
		[SerializeField]
		private GameObject _notAvailableButton;

		[SerializeField]
		private HeroFuseController _FuseContent;

		[SerializeField]
		private DialogTabsManager _tabsManager;

		/// <summary>
		/// Set by ShowNotAvailable and cleared by HideNotAvailable; GotoNotAvailable invokes it,
		/// and its button is shown only when an action was given.
		/// </summary>
		private Action _notAvailableGotoAction;

		/// <summary>
		/// Every element the carousel created through Create; InitSacrificeElements destroys them
		/// all before a rebuild, and SetUnselectedSacrificesState toggles them.
		/// </summary>
		private readonly List<BoostHeroDialogSacrificeElement> _sacrificeElements = new List<BoostHeroDialogSacrificeElement>();

		/// <summary>
		/// One selectable carousel item; ButtonId is unique within a list, and Selected is what
		/// OnSelectionChanged and GetSelectedSacrifices read.
		/// </summary>
		abstract public class SacrificeEntry {
			public string ButtonId;
			public bool Selected;
		}

		internal class SacrificeEntryHero : SacrificeEntry {
			public int HeroId;
		}

		internal class SacrificeEntryConsmable : SacrificeEntry {
			public string ConsumableId;
		}

		public class FuseEntry {
			public string Id;
			public string IconId;
			public int AvailableCount;
			public int RequairedCount;
		}

		/// <summary>
		/// The lab's sections, in the order of the dialog's tabs: boosting with powerups, and
		/// fusing with the weapon development materials.
		/// </summary>
		public enum MercLabType {
			PowerupCategory,
			WeaponDevelopmentDepartment
		}

		/// <summary>
		/// Drives UpdateBoostResult: no hero chosen, a hero that cannot be boosted further, a valid
		/// hero with nothing selected, or a valid hero with at least one sacrifice selected.
		/// </summary>
		private enum State {
			NoHero,
			InvalidHero,
			NoSelection,
			HasSelection
		}

		/// <summary>
		/// Set just before the boost command runs so that the next SetLevelExp jumps the bar to its
		/// final value instead of animating from the hero's old experience; SetLevelExp clears it.
		/// </summary>
		private bool _boostApplied = false;

		public HeroCardElement _heroCard;
		private List<BoostHeroDialogFuseElement> _fuseElements;

		/// <summary>
		/// Returns -1 when the card holds no hero, and every method here treats -1 as "no hero".
		/// </summary>
		public int HeroId {
			get { return _heroCard.Hero != null ? _heroCard.Hero.Id : -1; }
		}
		
		/// <summary>
		/// Bucks price of the current selection, stored in the HasSelection state and spent later
		/// by DoBoost.
		/// </summary>
		private int _calculatedBoostBucksCost;
		/// <summary>
		/// The level the progress display last showed; SetLevelExp animates from it, and
		/// UpdateBoostContent resets it to the hero's real level.
		/// </summary>
		private int _calculatedBoostLevel;
		/// <summary>
		/// Key maps consumable id to selected count, Value holds the selected hero ids; filled only
		/// in the HasSelection state and read by Boost and DoBoost.
		/// </summary>
		private Pair<Dictionary<string, int>, int[]> _selectedSacrifices;

		private List<int> _sortedHeroes = null;
		private static Action<BattleVisualizer> _onSwitchHomeComplete;

		private List<SacrificeEntry> _sacrificeData = new List<SacrificeEntry>();
		private Carousel<SacrificeEntry> _carousel;

		/// <summary>
		/// Locking turns the scroller component off, so the sacrifice carousel stops scrolling
		/// until it is unlocked.
		/// </summary>
		public void SetScrollLock(bool value) {
			_scrollRect.enabled = !value;
		}
		
		/// <summary>
		/// Returns false, doing nothing, only when the mercenary center level is present and at
		/// least zero; in every other case it starts a redirect and returns true so the caller does
		/// not open the dialog.
		/// </summary>
		public static bool GotoUnavailableMercCenter(DataCenter dataCenter, GuiManager guiManager) {
			Action gotoMercCenter;

			bool developmentCenterReqMet = false;
			bool hasMercCenter = false;

			// A present but negative level leads to the map center, while a missing level leads to
			// the market.
			if (dataCenter.PlayerModel.MercenaryCenterLevel != null) {
				if (dataCenter.PlayerModel.MercenaryCenterLevel.Value >= 0) {
					developmentCenterReqMet = true;
				} else {
					hasMercCenter = true;
				}
			}

			if (developmentCenterReqMet) return false;

			if (hasMercCenter) {
				// Closes the hero selection screen and all dialogs, points the camera at the first
				// MercenaryCenterModel on the map, and selects its map view.
				gotoMercCenter = () => {
					var mercenaryCenter = dataCenter.MapModel.GetMapItems<MercenaryCenterModel>()[0];

					guiManager.TryGet<ScreenHeroSelect>(screen => { screen.Close(); });
					guiManager.CloseAllDialogs();
					CameraManager.Instance.SetLookPoint(new UnityEngine.Vector3(mercenaryCenter.Coords.x, 0, mercenaryCenter.Coords.y));

					var mercenaryMapItem = dataCenter.MapView.GetMapItemView(mercenaryCenter.ItemId);
					mercenaryMapItem.SetSelected();
				};
			} else {
				gotoMercCenter = () => { guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.ForceOpenWithoutClose).Init(MarketType.Support, "mercenaryCenter", false, true); };
			}

			// The camera action can run at once only on the player's own primary map while in the
			// location state.
			var onPrimaryMap = dataCenter.MapModel.IsPrimaryOwnedMap() && GameStateManager.GameState.IsLocation;

			// When leading to the market, or when not on the primary map, the player confirms
			// first.
			if (hasMercCenter && onPrimaryMap) {
				gotoMercCenter();
			} else {
				var confirmationDialog = guiManager.Show<SimpleDialog>(DisplayMode.ForceShow, true);
				confirmationDialog.InitYesNoDialog("boost_hero_dialog_title", "boost_hero_dialog_required_merc_center", "goto_button", "cancel_button");
				
				// Away from the primary map the action is handed to ReturnHome, which runs it
				// after returning home.
				confirmationDialog.OnYesCallback += () => {
					if (onPrimaryMap) {
						gotoMercCenter();
					} else {
						GameStateManager.ReturnHome(gotoMercCenter);
					}
				};
			}

			return true;
		}

		/// <summary>
		/// Returns null when the player was redirected to the mercenary center instead.
		/// </summary>
		public static BoostHeroDialog TryCreate(DataCenter dataCenter, GuiManager guiManager, DisplayMode displayMode = DisplayMode.ForceShow) {
			if (GotoUnavailableMercCenter(dataCenter, guiManager)) return null;

			return guiManager.Show<BoostHeroDialog>(displayMode);
		}

		/// <summary>
		/// Fuse content is disabled before boost content is shown and redrawn.
		/// </summary>
		public void OnBoostTabClicked() {
			_FuseContent.Disable();
			_BoostContent.SetActive(true);

			UpdateBoostContent();
		}

		public void GotoNotAvailable() {
			_notAvailableGotoAction();
		}

		/// <summary>
		/// One hero card is created for the dialog's lifetime; adding and changing a hero both lead
		/// to the hero selection screen.
		/// </summary>
		private void Awake() {
			_heroCard = _heroCardPrefab.InstantiateInParent<HeroCardElement>(_heroCardContainer);
			_heroCard.AddHeroClicked += OnChangeHeroClicked;
			_heroCard.ChangeHeroClicked += OnChangeHeroClicked;
			_heroCard.HeroInfoClicked += OnHeroInfoClicked;
		}
		
		/// <summary>
		/// Unsubscribes the same three handlers Awake attached to the card.
		/// </summary>
		public override void Dispose() {
			base.Dispose();

			_heroCard.AddHeroClicked -= OnChangeHeroClicked;
			_heroCard.ChangeHeroClicked -= OnChangeHeroClicked;
			_heroCard.HeroInfoClicked -= OnHeroInfoClicked;
		}

		private void OnHeroInfoClicked() {
			var infoDialog = _guiManager.Show<InfoHeroDialog>(DisplayMode.ForceShow);
			infoDialog.Init(HeroId, _logic.Data.self.heroes.Values);
		}

		/// <summary>
		/// This dialog closes itself, and both callbacks below open a fresh one on the same tab.
		/// </summary>
		private void OnChangeHeroClicked() {
			Close();

			var heroSelect = _guiManager.TryGetOrCreate<ScreenHeroSelect>(DisplayMode.ForceOpenWithoutClose);
			heroSelect.Init(new HeroActionData {
				Type = HeroActionType.Select,
				ShowChests = false,
				ShowAddHero = false,
				ShowHeroBoostConsumables = false,
				HeroFilter = HeroSelectFilter,
				HeroDisabler = HeroSelectDisabler,
				HeroComparison = HeroSelectComparer,
				HeroSelectText = Locale.TryGet("boost_hero_dialog_choose_hero")
			}, () => {
				// Runs when selection ends without a choice: the dialog is reopened with the
				// previous hero, or empty if there was none.
				if(HeroId != -1) _guiManager.Show<BoostHeroDialog>(DisplayMode.ForceShow).Init(HeroId, _tabsManager.SelectedTab);
				else _guiManager.Show<BoostHeroDialog>(DisplayMode.ForceShow).Init(null, _tabsManager.SelectedTab);
			});

			heroSelect.OnHeroSelect += heroId => {
				heroSelect.Close();
				_guiManager.Show<BoostHeroDialog>(DisplayMode.ForceShow).Init(heroId, _tabsManager.SelectedTab);
			};
		}

		/// <summary>
		/// Heroes that cannot be boosted sort after those that can; entries that are not heroes
		/// count as boostable, and ties fall back to the screen's default ordering.
		/// </summary>
		private int HeroSelectComparer(ScreenHeroSelectEntry a, ScreenHeroSelectEntry b, Comparison<ScreenHeroSelectEntry> defaultComparer) {
			var aDisabled = false;
			var bDisabled = false;

			if (a is ScreenHeroSelectEntry.Hero aHero) {
				aDisabled = !_dataCenter.HeroesModel.Heroes[aHero.HeroId].CanBoost();
			}

			if (b is ScreenHeroSelectEntry.Hero bHero) {
				bDisabled = !_dataCenter.HeroesModel.Heroes[bHero.HeroId].CanBoost();
			}

			if (aDisabled != bDisabled) {
				if (aDisabled) return 1;
				else return -1;
			}
			
			return defaultComparer(a, b);
		}

		/// <summary>
		/// Hides only the hero already shown in the dialog; with no hero shown, every entry stays.
		/// </summary>
		private bool HeroSelectFilter(ScreenHeroSelectEntry entry) {
			if (HeroId != -1 && 
				entry is ScreenHeroSelectEntry.Hero hero) {
				return hero.HeroId != HeroId;
			}

			return true;
		}

		/// <summary>
		/// On the boost tab (index 0) a hero that cannot be boosted gets the max-level reason as
		/// its disable text; null leaves an entry enabled.
		/// </summary>
		private string HeroSelectDisabler(ScreenHeroSelectEntry entry) {
			if (entry is ScreenHeroSelectEntry.Hero hero && _tabsManager.SelectedTab == 0) {
				if (!_dataCenter.HeroesModel.Heroes[hero.HeroId].CanBoost(out var maxLevelData)) {
					return GetMaxHeroLevelReason(maxLevelData);
				}
			}

			return null;
		}

		/// <summary>
		/// A false maxLevel flag selects the rarity-specific max-level text.
		/// </summary>
		public static string GetMaxHeroLevelReason(ReturnType_getMaxHeroLevel maxLevelData)
		{
			return Locale.TryGet(!maxLevelData.maxLevel ? "boost_hero_dialog_boost_max_level_reached_rarity" : "boost_hero_dialog_boost_max_level_reached");
		}

		/// <summary>
		/// Re-initialises the card as an owned hero; the content redraw is done separately by the
		/// tab methods.
		/// </summary>
		public void SetHero(int heroId)
		{
			_heroCard.Init(_dataCenter, _logic, new HeroCardElement.Data.Owned { HeroId = heroId }, _guiManager, true, true);
		}

		/// <summary>
		/// Fills the experience bar, then picks the state: at max level the sacrifice list is
		/// replaced by a message, otherwise the sacrifice carousel is rebuilt.
		/// </summary>
		private void UpdateBoostContent() {
			_titleText.text = string.Format(Locale.TryGet("hero_boost_dialog_level_up_title")).ToUpperInvariant();

			if(HeroId != -1) {
				var hero = _logic.Data.self.heroes[HeroId];
				var levels = _logic.Defs.heroBoostLevels;
				var maxLevelData = _logic.Queries.GetMaxHeroLevel(HeroId);
				
				// Thresholds for levels 0 through the max, so a max level of 4 gives five entries,
				// from heroBoostLevels[0] to heroBoostLevels[4].
				var expForLevels = new int[maxLevelData.level + 1];
	
				for (int i = 0; i < maxLevelData.level + 1; i++) {
					expForLevels[i] = levels[i].requiredExp;
				}
	
				_expProgress.Init(expForLevels);

				_calculatedBoostLevel = hero.level;

				if (hero.level >= maxLevelData.level) {
					_heroCard.Disable(GetMaxHeroLevelReason(maxLevelData));

					// At the last fuse index nothing is left, so the message has no button;
					// otherwise its button switches to tab 1, the fuse tab.
					if (hero.fusionCounter == _logic.Defs.heroFuses.Length - 1) {
						ShowNotAvailable("max_fuse_reached_description");
					} else {
						ShowNotAvailable("boost_hero_dialog_boost_max_level_reached", () => {
							Init(HeroId, 1);
						});
					}

					UpdateBoostResult(State.InvalidHero, false);
				} else {
					InitSacrificeElements();
					UpdateBoostResult(State.NoSelection, false);
				}
				
				// Levels are stored from zero and shown from one, so a level of 2 reads as 3.
				var level = (hero.level + 1).ToString();
				_currentLevelText.text = Locale.TryGet("boost_hero_dialog_progress_level", new [] { level });
			} else {
				// With no hero the sacrifice list is still built, and the NoHero state keeps its
				// unselected entries disabled.
				_heroCard.Init(_dataCenter, _logic, null, _guiManager, true, false);
				_heroCard.ShowHint(Locale.TryGet("boost_hero_dialog_choose_hero"));

				InitSacrificeElements();

				UpdateBoostResult(State.NoHero, false);
			}

			UpdateSortedHeroesList();
		}

		/// <summary>
		/// The enum value is the tab index: 0 for powerups, 1 for weapon development.
		/// </summary>
		public void Init(int? heroId, MercLabType labType) {
			Init(heroId, (int) labType);
		}

		/// <summary>
		/// The hero is set before the fuse view is prepared and before the tab is chosen, since
		/// content drawn for a tab reads HeroId.
		/// </summary>
		public void Init(int? heroId, int tabIndx = 0) {
			UpdateSortedHeroesList();
			if (heroId != null) SetHero((int)heroId);
			_FuseContent.Init(this, _guiManager, _dataCenter, _logic);

			_tabsManager.Init(tabIndx);
		}

		/// <summary>
		/// Rebuilt from the current hero ids on every call, so heroes gained or sacrificed since
		/// the last call are included.
		/// </summary>
		private void UpdateSortedHeroesList() {
			if(_sortedHeroes != null) {
				_sortedHeroes.Clear();
				_sortedHeroes = null;
			}

			_sortedHeroes = new List<int> (_dataCenter.HeroesModel.Heroes.Keys);

			// With one hero or none there is nothing to step to, so the next button is hidden once
			// a hero is shown.
			if (_sortedHeroes.Count > 1)
				_sortedHeroes.Sort(new HeroItemsComparer(_dataCenter));
            else if (_heroCard.Hero != null)
				_nextButton.gameObject.SetActive(false);
		}

		public void NextHeroClicked() {
			ShowNextHeroBoostDialog();
		}

		/// <summary>
		/// Steps to the next hero in sorted order, wrapping around: with three heroes and the
		/// current one at index 2, the next index is 0; a hero missing from the list gives index -1
		/// and also leads to 0.
		/// </summary>
		private void ShowNextHeroBoostDialog(){
			if(_heroCard.Hero == null) {
				SetHero(_sortedHeroes.First());
			} else {
				var currentHeroPosition = _sortedHeroes.IndexOf(_heroCard.Hero.Id);
				var nextHeroPosition = currentHeroPosition < _sortedHeroes.Count - 1 ? currentHeroPosition + 1 : 0;
                SetHero(_sortedHeroes[nextHeroPosition]);
			}

			// Re-selecting the current tab redraws it for the new hero.
			_tabsManager.Init(_tabsManager.SelectedTab);
			_nextButton.gameObject.SetActive(_sortedHeroes.Count > 1);
		}

		/// <summary>
		/// Entries are detached before Destroy because Unity destroys objects only at the end of
		/// the frame, and until then they would still sit in the container.
		/// </summary>
		private void InitSacrificeElements() {
			foreach (var sacrificeElement in _sacrificeElements) {
				sacrificeElement.transform.SetParent(null);
				Destroy(sacrificeElement.gameObject);
			}

			_sacrificeElements.Clear();

			var newSacrificeData = new List<SacrificeEntry>(); 

			// Each owned consumable unit becomes its own entry, skipped for "material" types: a
			// count of 3 gives ButtonIds ending in -0, -1 and -2.
			if (_logic.Data.self.heroBoostConsumables != null) {
				foreach (var pair in _logic.Data.self.heroBoostConsumables) {
					if (_logic.Defs.heroBoostConsumables[pair.Key].type == "material") {
						continue;
					}
	
					for (var i = 0; i < pair.Value; ++i) {
						newSacrificeData.Add(new SacrificeEntryConsmable { 
							ButtonId = pair.Key + "-" + i,
							ConsumableId = pair.Key
						});
					}
				}
			}

			// Every hero except the one being boosted can be sacrificed.
			foreach (var pair in _logic.Data.self.heroes) {
				if (pair.Key == HeroId) continue;

				newSacrificeData.Add(new SacrificeEntryHero {
					ButtonId = "hero-" + pair.Key,
					HeroId = pair.Key
				});
			}

			var heroComparer = new HeroItemsComparer(_dataCenter);

			// Consumables come first, ordered by ButtonId string (so "-10" sorts before "-2"),
			// followed by heroes in HeroItemsComparer order.
			newSacrificeData.Sort((a, b) => {
				var consumableA = a as SacrificeEntryConsmable;
				var consumableB = b as SacrificeEntryConsmable;

				if (consumableA != null) {
					if (consumableB != null) {
						return string.Compare(consumableA.ButtonId, consumableB.ButtonId);
					}

					return -1;
				}

				if (consumableB != null) {
					return 1;
				}

				var heroA = a as SacrificeEntryHero;
				var heroB = b as SacrificeEntryHero;

				if (heroA != null && heroB != null) {
					return heroComparer.Compare(heroA.HeroId, heroB.HeroId);
				}

				return 0;
			});

			_sacrificeData = newSacrificeData;
			
			// A new carousel is built on every rebuild, creating its items through Create.
			_carousel = new Carousel<SacrificeEntry>(_scrollRect, this);
			_carousel.ResetScroller();

			_carousel.Init(_sacrificeData);

			// An empty list shows a message whose button closes the dialog and opens the premium
			// market.
			if (newSacrificeData.Count > 0) {
				HideNotAvailable();
			} else {
				ShowNotAvailable("boost_hero_dialog_no_consumables", ()=>{
					Close();
					_guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.ForceOpenWithoutClose).Init(MarketType.Premium, true);
				});
			}
		}

		private void HideNotAvailable() {
			_sacrificeContainer.gameObject.SetActive(true);
			_notAvailableContainer.SetActive(false);
			_notAvailableGotoAction = null;
		}

		/// <summary>
		/// Hides the sacrifice list and shows the label; the goto button is visible only when an
		/// action is passed.
		/// </summary>
		private void ShowNotAvailable(string label, Action action = null) {
			_sacrificeContainer.gameObject.SetActive(false);
			_notAvailableContainer.SetActive(true);
			_notAvailableButton.SetActive(action != null);
			_notAvailableLabel.text = Locale.TryGet(label);
			_notAvailableGotoAction = action;
		}

		/// <summary>
		/// Selected entries are never touched, so they stay clickable and can be deselected even
		/// while the rest are locked.
		/// </summary>
		private void SetUnselectedSacrificesState(bool enabled) {
			foreach (var element in _sacrificeElements) {
				if (!element.Data.Selected) {
					
					if (enabled) {
						element.gameObject.Reset();
					} else {
						element.gameObject.Desaturate();
					}

					element.GetComponent<Button>().interactable = enabled;
				}
			}
		}

		/// <summary>
		/// Every state ends by setting the result panel, the unselected sacrifices and the two
		/// boost buttons together, and only HasSelection queries the logic for a cost.
		/// </summary>
		private void UpdateBoostResult(State state, bool animate) {
			var resultShown = true;
			var sacrificeButtonsEnabled = true;
			var boostButtonShown = true;

			switch (state) {
				case State.NoHero:
					resultShown = false;
					sacrificeButtonsEnabled = false;
					
					break;
				case State.InvalidHero:
					_heroCard.SetIncrease(0, 0);
					sacrificeButtonsEnabled = false;
					boostButtonShown = false;

					SetLevelExp(null, animate);
					break;
				case State.NoSelection:
					_heroCard.SetIncrease(0, 0);
					boostButtonShown = false;

					SetLevelExp(null, animate);
					break;
				// The computed selection and cost are stored here for Boost and DoBoost to use.
				case State.HasSelection:
					_selectedSacrifices = GetSelectedSacrifices();
					var boost = _logic.Queries.CalculateHeroBoost(HeroId, _selectedSacrifices.Key, _selectedSacrifices.Value);

					_calculatedBoostBucksCost = boost.cost;
					// The last argument marks the price when the player's bucks are below the
					// cost.
					_priceElement.Init(null, _calculatedBoostBucksCost, _dataCenter.PlayerModel.Resources["bucks"] < _calculatedBoostBucksCost);

					var maxReached = SetLevelExp(boost, animate);

					// Once the selection reaches the max level, unselected entries are locked so
					// nothing more is added.
					sacrificeButtonsEnabled = !maxReached;
					break;
			}

			_boostResult.SetActive(resultShown);
			SetUnselectedSacrificesState(sacrificeButtonsEnabled);

			_boostButton.SetActive(boostButtonShown);
			_boostDisabledButton.SetActive(!boostButtonShown);
		}

		/// <summary>
		/// Shows the level and experience a boost would give, or the hero's current values when
		/// boost is null, and returns whether that level reaches the max.
		/// </summary>
		private bool SetLevelExp(ReturnType_calculateHeroBoost boost, bool animated) {
			var hero = _logic.Data.self.heroes[HeroId];
			var heroDef = _logic.Defs.heroes[hero.defId];

			var boostFusionCount = hero.fusionCounter;
			var boostLevel = hero.level;
			var boostExp = hero.exp;

			// The stat increase shown on the card is computed at the new level with the hero's
			// current fusion count.
			if (boost != null) {
				boostLevel = boost.newLevel;
				boostExp = boost.newExp;

				var boostStats = _logic.Queries.CalculateHeroStats(hero.defId, boost.newLevel, boostFusionCount);

				_heroCard.SetIncrease(boostStats.health, DefTools.CalculateDPS(heroDef, boostStats.damage));
			}

			var maxLevelData = _logic.Queries.GetMaxHeroLevel(HeroId);
			var maxLevelReached = false;

			// Shows the next level (1-based) only while it differs from the hero's real level, and
			// swaps the experience label for the max label once the max is reached.
			Action<int> updateAnimatedLevel = animatedLevel => {
				if (animatedLevel != hero.level) {
					_nextLevelText.gameObject.SetActive(true);
					_nextLevelText.text = (animatedLevel + 1).ToString();
				} else {
					_nextLevelText.gameObject.SetActive(false);
				}

				maxLevelReached = animatedLevel >= maxLevelData.level;

				_maxLevelLabel.gameObject.SetActive(maxLevelReached);
				_currentExpLabel.gameObject.SetActive(!maxLevelReached);
			};

			// Animated updates start from the previously shown level, and the progress bar reports
			// each level it passes through; otherwise the final level is shown at once.
			if (animated) {
				updateAnimatedLevel(_calculatedBoostLevel);
				_expProgress.OnLevelChanged = idx => updateAnimatedLevel(idx);
			} else {
				_expProgress.OnLevelChanged = null;
				updateAnimatedLevel(boostLevel);
			}

			// When a deselection drops the level back from the max, the progress bar is
			// reactivated and the max label hidden.
			if (_calculatedBoostLevel >= maxLevelData.level && boostLevel < _calculatedBoostLevel) {
				_expProgress.gameObject.SetActive(true);
				_maxLevelLabel.gameObject.SetActive(false);
			}

			_calculatedBoostLevel = boostLevel;

			// The animation runs from the hero's stored experience up to the boosted value; right
			// after a real boost it is skipped.
			if(!_boostApplied) {
				if (animated) {
					_expProgress.SetValueAnimated(hero.exp, boostExp, 1, false);
				} else {
					_expProgress.SetValue(boostExp, boostExp);
				}
			} else {
				_expProgress.SetValue(boostExp, boostExp);
				_boostApplied = false;
			}

			return boostLevel >= maxLevelData.level;
		}

		/// <summary>
		/// Any selected entry means HasSelection; with none, the state depends on whether a hero is
		/// set.
		/// </summary>
		private void OnSelectionChanged(BoostHeroDialogSacrificeElement element) {
			foreach (var sacrificeData in _sacrificeData) {
				if (sacrificeData.Selected) {
					UpdateBoostResult(State.HasSelection, true);
					return;
				}
			}

			UpdateBoostResult(HeroId == -1 ? State.NoHero : State.NoSelection, true);
		}

		/// <summary>
		/// Counts units per consumable id, so two selected entries of one consumable give a count
		/// of 2, and collects hero ids in list order.
		/// </summary>
		private Pair<Dictionary<string, int>, int[]> GetSelectedSacrifices() {
			var consumables = new Dictionary<string, int>();
			var heroIds = new List<int>();

			foreach (var sacrifice in _sacrificeData) {
				if (!sacrifice.Selected) continue;

				var consumable = sacrifice as SacrificeEntryConsmable;

				if (consumable != null) {
					var count = 0;
					consumables.TryGetValue(consumable.ConsumableId, out count);
					consumables[consumable.ConsumableId] = count + 1;
				}

				var hero = sacrifice as SacrificeEntryHero;

				if (hero != null) {
					heroIds.Add(hero.HeroId);
				}
			}

			return new Pair<Dictionary<string, int>, int[]> { Key = consumables, Value = heroIds.ToArray() };
		}

		/// <summary>
		/// A hero sacrifice is refused when that hero has the Carrier action and the clan map
		/// restriction forbids removing carriers; otherwise the player must confirm losing heroes,
		/// while a consumable-only selection boosts at once.
		/// </summary>
		public void Boost() {
			if (_selectedSacrifices.Value.Length > 0) {
				foreach (var heroId in _selectedSacrifices.Value) {
					var heroAction = _dataCenter.HeroesModel.GetHeroAction(heroId);
					if (heroAction != null && 
						heroAction.Type == HeroActionType.Carrier && 
						!_dataCenter.ClanManager.GetSelfMapRestriction().CanRemoveCarrierHeroes(true)) {
						var hero = _dataCenter.HeroesModel.GetHero(heroId);
						_guiManager.Show<SimpleDialog>(DisplayMode.ForceShow).InitOkDialogWithArgs("hero_locked_during_war_title", "concrete_hero_locked_during_war", "close_button", hero.Def.name.TryGetLocale(), _dataCenter.ClanManager.GetWarEndTimeLeft().MsToFormatedString());

						return;
					}
				}

				// The confirmation names the boosted hero using its genitive locale key.
				var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.ForceShow);

				var hero1 = _logic.Data.self.heroes[HeroId];
				dialog.InitYesNoDialogWithArgs("boost_hero_dialog_title", "boost_hero_dialog_warning_heroes_selected", "ok_button", "cancel_button",
					(_logic.Defs.heroes[hero1.defId].name + "_genitive").TryGetLocale());
				dialog.OnYesCallback += DoBoost;
			} else {
				DoBoost();
			}
		}

		/// <summary>
		/// The stored bucks cost goes through ResourceSpendTool, and the boost command runs in its
		/// callback.
		/// </summary>
		private void DoBoost() {
			var resourceCost = new PlayerResources();

			resourceCost.SetResource("bucks", _calculatedBoostBucksCost);

			ResourceSpendTool.Process(resourceCost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources,
			(bool enough, bool builders) => {
				// Raised before the redraw below so that its SetLevelExp call shows the new
				// experience without animating.
				_boostApplied = true;
				// Receives the stored selection and passes the negation of the enough flag.
				var result = _logic.Commands.BoostHero(HeroId, _selectedSacrifices.Key, _selectedSacrifices.Value, !enough);

				SetHero(HeroId);
				UpdateBoostResult(State.NoSelection, false);
				UpdateBoostContent();

				var heroLevelupEvent = MellanoStats.CreateEvent<HeroLevelupEvent>();
				var heroData = _logic.Data.self.heroes[HeroId];
				heroLevelupEvent.DefId = heroData.defId;
				heroLevelupEvent.FusionCount = heroData.fusionCounter;
				// The analytics level is 1-based, and Exp is the experience gained by this boost.
				heroLevelupEvent.Level = result.newLevel + 1;
				heroLevelupEvent.Exp = result.newExp - result.oldExp;
				heroLevelupEvent.FillHeroesData(_logic);
				MellanoStats.SendEvent(heroLevelupEvent);
			});
		}

		/// <summary>
		/// Fuse is enabled only with a hero below the last fuse index, where the fuse index is
		/// Length - 1 of heroFuses.
		/// </summary>
		public void UpdateFuseContent(){
			_titleText.text = string.Format(Locale.TryGet("hero_boost_dialog_fuse_title")).ToUpperInvariant();
			var enabled = HeroId != -1;
			if(enabled) {
				_heroCard.SetIncrease(0, 0);

				var hero = _logic.Data.self.heroes[HeroId];
				if(hero.fusionCounter == _logic.Defs.heroFuses.Length - 1) {
					enabled = false;
					_fuseLockedDescriptionText.text = Locale.TryGet("max_fuse_reached_description");
					_heroCard.Disable(Locale.TryGet("boost_hero_dialog_boost_max_fuse_reached"));
				}
			}

			if (HeroId == -1) {
				_heroCard.Init(_dataCenter, _logic, null, _guiManager, true, false);
				_heroCard.ShowHint(Locale.TryGet("boost_hero_dialog_choose_hero"));
			} 

			// The fuse controller receives whether fusing is available for the current hero.
			_FuseContent.UpdateFuseContent(enabled);

			UpdateSortedHeroesList();
		}

		public void OnFuseTabClicked() {
			_BoostContent.SetActive(false);
			_FuseContent.gameObject.SetActive(true);

			// The card is re-initialised for the fuse tab before its content is redrawn.
			if (HeroId != -1) SetHero(HeroId);

			UpdateFuseContent();
		}

		/// <summary>
		/// Carousel factory: each item goes into the sacrifice container, reports selection changes
		/// to OnSelectionChanged, and is tracked so the next rebuild can destroy it.
		/// </summary>
		public ICarouselItem<SacrificeEntry> Create() {
			var sacrificeElement = _sacrificeHeroPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(_sacrificeContainer);
			sacrificeElement.SetEnvironment(_dataCenter, OnSelectionChanged);

			_sacrificeElements.Add(sacrificeElement);

			return sacrificeElement;
		}
	}
}
