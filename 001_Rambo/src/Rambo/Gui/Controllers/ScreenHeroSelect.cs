/*
 * Runs a tabbed screen where the player picks a hero, or browses hero boost consumables and hero
 * parts, for the action described by a HeroActionData. Init must run first: it stores the action
 * data, touches every hero model, fills the base, squad and mine counters and initializes each
 * tab. A tab's Toggle then calls TabChanged, which tears down the previous views and builds
 * entries for that tab: hero entries go to a carousel that gets its views from Create, while
 * consumable and part entries each get a view from CreateEntryView. Clicks that lead away pass
 * through ConfirmReturningHome, choosing a hero hands off to PlacingHeroController, and element
 * show animations run one by one once the dialog is open.
 */
using JetBrains.Annotations;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Fx.Chest;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// Also serves as the carousel's item factory, so every hero-tab view comes from Create and is
	/// wired to this screen's handlers.
	/// </summary>
	public class ScreenHeroSelect : GuiController, ICarouselFactory<ScreenHeroSelectEntry>
	{
		[SerializeField]
		protected GameObject _chestItemPrefab;

		[SerializeField]
		protected CarouselScroller _scrollRect;

		[SerializeField]
		protected GameObject _itemPrefab;

		[SerializeField]
		protected GameObject _heroBoostConsumablePrefab;

		[SerializeField]
		protected GameObject _heroPartPrefab;

		[SerializeField]
		protected UnityEngine.UI.GridLayoutGroup _itemsParent;

		[SerializeField]
		protected Text _heroesLabelText;

		[SerializeField]
		protected Text _heroesSelectText;

		[SerializeField]
		protected GameObject _boostButtonContainer;

		[SerializeField]
		protected GameObject _boostButton;

		[SerializeField]
		protected Toggle _defaultTab;

		[SerializeField]
		protected Toggle[] _tabToggles;

		[SerializeField]
		protected HeroSelectTab[] _tabs;

		[SerializeField]
		protected GameObject _noItemsContent;

		[SerializeField]
		protected Text _noItemsText;

		[SerializeField]
		protected Text _heroesOnMineText;

		[SerializeField]
		protected Text _heroesOnBaseText;

		[SerializeField]
		protected Text _heroesInSquadText;

		[SerializeField]
		protected GameObject _heroesOnMineContainer;

		[SerializeField]
		protected GameObject _heroesOnBaseContainer;

		[SerializeField]
		protected GameObject _heroesInSquadContainer;

		/// <summary>
		/// Views built by CreateEntryView for the current tab. They are destroyed and cleared on
		/// each tab switch, looked up by GameObject name in GetElement, and walked in order by the
		/// show animation.
		/// </summary>
		private readonly List<MarketElementBase> _elements = new List<MarketElementBase>();

		/// <summary>
		/// Set only when a consumable or part tab has no entries; NoItemsGotoClick runs it, and a
		/// tab switch resets it to null.
		/// </summary>
		private System.Action _noItemsAction;

		private HeroItemsComparer heroComparer;

		/// <summary>
		/// Start index saved by PrepareToAnimation; -1 means none is pending, and RunAnimation
		/// consumes it and resets it to -1.
		/// </summary>
		private int _currentElementIndex = -1;

		private Models.HeroActionData _targetHeroActionData;

		private System.Action _closeCallback;

		private bool _isClanScreen;

		/// <summary>
		/// Set when a tab is built before the dialog has opened, so that OnOpened starts the
		/// animation later.
		/// </summary>
		private bool _showElementsAnimation;

		/// <summary>
		/// Index of the next element in the animation chain; RunAnimationElement advances it.
		/// </summary>
		private int _currentElementAnimated;

		/// <summary>
		/// Exists only while the hero tab is active; every tab switch clears it and sets it to
		/// null.
		/// </summary>
		private Carousel<ScreenHeroSelectEntry> _carousel;

		/// <summary>
		/// Handed to PlacingHeroController when a hero is chosen, and cleared in OnDestroy.
		/// </summary>
		public event Action<int> OnHeroSelect;

		/// <summary>
		/// The comparer is built here because DefaultHeroEntryComparison uses it whenever the hero
		/// tab sorts its entries. A null data argument throws ArgumentNullException before any
		/// state is changed.
		/// </summary>
		public void Init(Models.HeroActionData data, System.Action closeCallback = null, bool showBoostButton = false, bool isClan = false)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			heroComparer = new HeroItemsComparer(_dataCenter);
			_targetHeroActionData = data;
			_closeCallback = closeCallback;
			_isClanScreen = isClan;
			_defaultTab.isOn = true;
			if (showBoostButton)
			{
				InitBoostButton();
			}
			foreach (HeroModel value in _dataCenter.HeroesModel.Heroes.Values)
			{
				value.Touch(true);
			}
			InitHeroCounters();
			_guiManager.TryGet<ScreenMain>(delegate(ScreenMain mainScreen)
			{
				mainScreen.HideInfoPanelsButtons();
			});
			HeroSelectTab[] tabs = _tabs;
			for (int i = 0; i < tabs.Length; i++)
			{
				tabs[i].Init(_targetHeroActionData, _dataCenter);
			}
			// On a clan screen only the hero tab stays usable.
			if (_isClanScreen)
			{
				SetTabInteractable(HeroSelectTabKind.Consumable, false);
				SetTabInteractable(HeroSelectTabKind.HeroPart, false);
			}
		}

		/// <summary>
		/// Only the first tab of the given kind is changed; if no tab has that kind, nothing
		/// happens.
		/// </summary>
		private void SetTabInteractable(HeroSelectTabKind tabKind, bool value)
		{
			HeroSelectTab[] tabs = _tabs;
			foreach (HeroSelectTab heroSelectTab in tabs)
			{
				if (heroSelectTab.Kind == tabKind)
				{
					heroSelectTab.SetInteractable(value);
					break;
				}
			}
		}

		/// <summary>
		/// Fills three "used/limit" counters, and each counter is hidden when its limit is zero or
		/// less. Squads: 3 squads, 2 of them with a hero, gives "2/3". Base: hero places on the map
		/// against their limit. Mines: the heroLimit values of owned mine cells are summed, so
		/// limits 5 and 3 give 8, and the count is heroes whose mapId is set and is not the primary
		/// map, so 4 such heroes show "4/8".
		/// </summary>
		private void InitHeroCounters()
		{
			int num = 0;
			int num2 = 0;
			foreach (SquadModel value in _dataCenter.SquadsModel.Squads.Values)
			{
				num++;
				if (value.heroId.HasValue)
				{
					num2++;
				}
			}
			int mapItemsLimit = _dataCenter.MapModel.GetMapItemsLimit("heroPlace");
			int mapItemsCount = _dataCenter.MapModel.GetMapItemsCount("heroPlace");
			int num3 = 0;
			int num4 = 0;
			foreach (GlobalMap.GlobalMapItem openCell in _dataCenter.GlobalMapModel.GetOpenCells())
			{
				GlobalMapCellMineDef globalMapCellMineDef = openCell.Def as GlobalMapCellMineDef;
				if (globalMapCellMineDef != null && openCell.IsOwn)
				{
					num3 += globalMapCellMineDef.heroLimit;
				}
			}
			foreach (HeroModel value2 in _dataCenter.HeroesModel.Heroes.Values)
			{
				if (value2.Data.mapId != null && value2.Data.mapId != _logic.Data.self.primaryMap)
				{
					num4++;
				}
			}
			if (mapItemsLimit > 0)
			{
				_heroesOnBaseContainer.SetActive(true);
				_heroesOnBaseText.text = $"{mapItemsCount}/{mapItemsLimit}";
			}
			else
			{
				_heroesOnBaseContainer.SetActive(false);
			}
			if (num > 0)
			{
				_heroesInSquadContainer.SetActive(true);
				_heroesInSquadText.text = $"{num2}/{num}";
			}
			else
			{
				_heroesInSquadContainer.SetActive(false);
			}
			if (num3 > 0)
			{
				_heroesOnMineContainer.SetActive(true);
				_heroesOnMineText.text = $"{num4}/{num3}";
			}
			else
			{
				_heroesOnMineContainer.SetActive(false);
			}
		}

		/// <summary>
		/// A null toggle array is allowed and leaves nothing to change.
		/// </summary>
		public void LockToggles(bool lockToggle)
		{
			if (_tabToggles != null)
			{
				Toggle[] tabToggles = _tabToggles;
				foreach (Toggle toggle in tabToggles)
				{
					toggle.interactable = !lockToggle;
				}
			}
		}

		/// <summary>
		/// Called for both on and off toggle changes. An off change only updates the tab's selected
		/// look, and the rebuild below runs only for the tab being switched on.
		/// </summary>
		public void TabChanged(HeroSelectTab tab)
		{
			Toggle component = tab.GetComponent<Toggle>();
			bool isOn = component.isOn;
			tab.SetSelected(isOn);
			if (!isOn)
			{
				return;
			}
			// Other tabs move to the back and become clickable. The active tab's toggle is made
			// non-interactable so clicking it again cannot switch it off, and it is made the last
			// sibling so it draws on top.
			foreach (HeroSelectTab heroSelectTab in _tabs)
			{
				if (heroSelectTab != tab)
				{
					heroSelectTab.transform.SetAsFirstSibling();
					heroSelectTab.GetComponent<Toggle>().interactable = true;
				}
				else
				{
					component.interactable = false;
				}
			}
			tab.transform.SetAsLastSibling();
			// Views from the previous tab and the carousel are removed, and the scroll position is
			// reset, before the new content is built.
			foreach (MarketElementBase element in _elements)
			{
				UnityEngine.Object.Destroy(element.gameObject);
			}
			_elements.Clear();
			if (_carousel != null)
			{
				_carousel.Clear();
			}
			_carousel = null;
			_scrollRect.StopMovement();
			_scrollRect.Content.anchoredPosition = Vector2.zero;
			tab.GridLayoutSettings.Apply(_itemsParent);
			_noItemsContent.SetActive(false);
			_noItemsAction = null;
			// The hero-change handler is removed on every switch and added back only for the hero
			// tab, so repeated switches never add it twice.
			_logic.Data.self.heroes.ItemChanged -= OnHeroChanged;
			_heroesSelectText.gameObject.SetActive(true);
			List<ScreenHeroSelectEntry> entries;
			switch (tab.Kind)
			{
				case HeroSelectTabKind.Hero:
					// Text supplied with the action data takes priority over the localized
					// default.
					_heroesSelectText.text = (_targetHeroActionData.HeroSelectText ?? Elravan.Locale.Locale.TryGet("heroes_select_text"));
					_heroesLabelText.text = Elravan.Locale.Locale.TryGet("heroes_label_text", _dataCenter.HeroesModel.Heroes.Count).ToUpperInvariant();
					entries = CreateHeroEntries(_targetHeroActionData);
					_dataCenter.HeroesModel.MarkHeroesAsViewed();
					_logic.Data.self.heroes.ItemChanged += OnHeroChanged;
					_carousel = new Carousel<ScreenHeroSelectEntry>(_scrollRect, this, delegate(ICarouselItem<ScreenHeroSelectEntry> item)
					{
						((HeroSelectItem)item).SetEnvironment(_logic, _guiManager, _dataCenter, _targetHeroActionData, OnOpenChestComplete);
					});
					_carousel.Init(entries);
					break;
				case HeroSelectTabKind.Consumable:
				{
					entries = CreateConsumableEntries(_targetHeroActionData);
					// The label shows the total count across all entries, so entries with counts 2
					// and 5 give 7. The cast holds because CreateConsumableEntries only makes
					// HeroBoostConsumable entries.
					int num = entries.Sum((ScreenHeroSelectEntry entry) => ((ScreenHeroSelectEntry.HeroBoostConsumable)entry).Count);
					_heroesLabelText.text = Elravan.Locale.Locale.TryGet("heroes_label_text_consumable", num).ToUpperInvariant();
					if (entries.Count == 0)
					{
						_heroesSelectText.gameObject.SetActive(false);
						_noItemsContent.SetActive(true);
						_noItemsText.text = Elravan.Locale.Locale.TryGet("heroes_select_no_consumables");
						_noItemsAction = delegate
						{
							ConfirmReturningHome(GotoPremiumMarket);
						};
					}
					else
					{
						_heroesSelectText.text = Elravan.Locale.Locale.TryGet("heroes_select_text_consumable");
					}
					using (List<ScreenHeroSelectEntry>.Enumerator enumerator2 = entries.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							ScreenHeroSelectEntry current2 = enumerator2.Current;
							CreateEntryView(current2);
						}
						break;
					}
				}
				case HeroSelectTabKind.HeroPart:
				{
					entries = CreateHeroPartEntries(_targetHeroActionData);
					// Unlike the consumable tab, this label counts distinct parts, not their
					// summed amounts.
					_heroesLabelText.text = Elravan.Locale.Locale.TryGet("heroes_label_text_heropart", entries.Count).ToUpperInvariant();
					if (entries.Count == 0)
					{
						_heroesSelectText.gameObject.SetActive(false);
						_noItemsContent.SetActive(true);
						_noItemsText.text = Elravan.Locale.Locale.TryGet("heroes_select_no_heroparts");
						_noItemsAction = delegate
						{
							ConfirmReturningHome(GotoPremiumMarket);
						};
					}
					else
					{
						_heroesSelectText.text = Elravan.Locale.Locale.TryGet("heroes_select_text_heropart");
					}
					using (List<ScreenHeroSelectEntry>.Enumerator enumerator = entries.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ScreenHeroSelectEntry current = enumerator.Current;
							CreateEntryView(current);
						}
						break;
					}
				}
				default:
					Debug.LogError("Unknown tab " + tab.Kind);
					return;
			}
			// If the dialog is already open the animation starts now; otherwise views are only
			// prepared, and OnOpened starts them.
			if (_isDialogOpened)
			{
				PrepareToAnimation();
				RunAnimation();
			}
			else
			{
				PrepareToAnimation();
				_showElementsAnimation = true;
			}
		}

		protected override void OnOpened()
		{
			if (_showElementsAnimation)
			{
				RunAnimation();
			}
		}

		public override void Dispose()
		{
			_logic.Data.self.heroes.ItemChanged -= OnHeroChanged;
			base.Dispose();
		}

		/// <summary>
		/// A non-null hero means the hero was updated, which is ignored. A null hero means it was
		/// removed, and only the first matching view in _elements is destroyed and dropped.
		/// </summary>
		private void OnHeroChanged(int heroId, Hero hero)
		{
			if (hero != null)
			{
				return;
			}
			for (int i = 0; i < _elements.Count; i++)
			{
				HeroSelectItem heroSelectItem = _elements[i] as HeroSelectItem;
				if (!(heroSelectItem == null) && heroSelectItem.HeroId == heroId)
				{
					UnityEngine.Object.Destroy(heroSelectItem.gameObject);
					_elements.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// Heroes, then chests, then the add-hero slot are collected, each depending on its flag in
		/// the settings. The optional filter runs next, and the result is sorted. A custom
		/// comparison receives the default comparison so that it can fall back on it.
		/// </summary>
		private List<ScreenHeroSelectEntry> CreateHeroEntries(Models.HeroActionData settings)
		{
			List<ScreenHeroSelectEntry> list = new List<ScreenHeroSelectEntry>();
			if (settings.ShowHeroes && _logic.Data.self.heroes != null)
			{
				foreach (int key in _logic.Data.self.heroes.Keys)
				{
					list.Add(new ScreenHeroSelectEntry.Hero(key));
				}
			}
			if (settings.ShowChests && _logic.Data.self.chests != null)
			{
				foreach (KeyValuePair<string, int> chest in _logic.Data.self.chests)
				{
					list.Add(new ScreenHeroSelectEntry.Chest(chest.Key, chest.Value));
				}
			}
			if (settings.ShowAddHero)
			{
				list.Add(new ScreenHeroSelectEntry.AddHero());
			}
			if (settings.HeroFilter != null)
			{
				list = list.Where(settings.HeroFilter).ToList();
			}
			Comparison<ScreenHeroSelectEntry> comparison = DefaultHeroEntryComparison;
			if (settings.HeroComparison != null)
			{
				comparison = ((ScreenHeroSelectEntry a, ScreenHeroSelectEntry b) => settings.HeroComparison(a, b, DefaultHeroEntryComparison));
			}
			list.Sort(comparison);
			return list;
		}

		private List<ScreenHeroSelectEntry> CreateConsumableEntries(Models.HeroActionData settings)
		{
			List<ScreenHeroSelectEntry> list = new List<ScreenHeroSelectEntry>();
			if (settings.ShowHeroBoostConsumables && _logic.Data.self.heroBoostConsumables != null)
			{
				foreach (KeyValuePair<string, int> heroBoostConsumable in _logic.Data.self.heroBoostConsumables)
				{
					list.Add(new ScreenHeroSelectEntry.HeroBoostConsumable(heroBoostConsumable.Key, heroBoostConsumable.Value));
				}
			}
			return list;
		}

		/// <summary>
		/// Parts with a count of zero or less are skipped; consumables above get no such check.
		/// </summary>
		private List<ScreenHeroSelectEntry> CreateHeroPartEntries(Models.HeroActionData settings)
		{
			List<ScreenHeroSelectEntry> list = new List<ScreenHeroSelectEntry>();
			if (_logic.Data.self.heroParts != null)
			{
				foreach (KeyValuePair<string, int> heroPart in _logic.Data.self.heroParts)
				{
					if (heroPart.Value > 0)
					{
						list.Add(new ScreenHeroSelectEntry.HeroPart(heroPart.Key, heroPart.Value));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Chests sort first, by DefId, then heroes, ordered by HeroItemsComparer, then the
		/// add-hero slot. For example, [AddHero, Hero 7, Chest "b", Chest "a"] sorts to Chest "a",
		/// Chest "b", Hero 7, AddHero. Entries of any other kind compare as equal.
		/// </summary>
		private int DefaultHeroEntryComparison(ScreenHeroSelectEntry a, ScreenHeroSelectEntry b)
		{
			ScreenHeroSelectEntry.Chest chest = a as ScreenHeroSelectEntry.Chest;
			ScreenHeroSelectEntry.Chest chest2 = b as ScreenHeroSelectEntry.Chest;
			if (chest != null)
			{
				if (chest2 != null)
				{
					return chest.DefId.CompareTo(chest2.DefId);
				}
				return -1;
			}
			if (chest2 != null)
			{
				return 1;
			}
			ScreenHeroSelectEntry.Hero hero = a as ScreenHeroSelectEntry.Hero;
			ScreenHeroSelectEntry.Hero hero2 = b as ScreenHeroSelectEntry.Hero;
			if (hero != null)
			{
				if (hero2 != null)
				{
					return heroComparer.Compare(hero.HeroId, hero2.HeroId);
				}
				return -1;
			}
			if (hero2 != null)
			{
				return 1;
			}
			if (a is ScreenHeroSelectEntry.AddHero)
			{
				return -1;
			}
			if (b is ScreenHeroSelectEntry.AddHero)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Picks a prefab by entry type and adds the view to _elements. Every view except the
		/// add-hero slot gets its GameObject renamed to its def id, because GetElement and
		/// UpdateElement find views by that name.
		/// </summary>
		private void CreateEntryView(ScreenHeroSelectEntry entry)
		{
			ScreenHeroSelectEntry.Chest chest = entry as ScreenHeroSelectEntry.Chest;
			if (chest != null)
			{
				ChestItem chestItem = _chestItemPrefab.InstantiateInParent<ChestItem>(_itemsParent.transform, false);
				// Each click creates its own OpenChestManager. When it completes, the screen is
				// rebuilt through OnOpenChestComplete.
				chestItem.OpenClicked += delegate
				{
					OpenChestManager openChestManager = new OpenChestManager(_logic, _guiManager, _dataCenter);
					openChestManager.Complete += OnOpenChestComplete;
					openChestManager.OpenChest(chest.DefId);
				};
				chestItem.Init(_logic.Defs.chests[chest.DefId], chest.Count, this);
				_elements.Add(chestItem);
				((UnityEngine.Object)chestItem.gameObject).name = chest.DefId;
				return;
			}
			ScreenHeroSelectEntry.Hero hero = entry as ScreenHeroSelectEntry.Hero;
			if (hero != null)
			{
				HeroSelectItem heroSelectItem = _itemPrefab.InstantiateInParent<HeroSelectItem>(_itemsParent.transform, false);
				HeroActionType? heroActionType = null;
				if (_targetHeroActionData.HeroActionTypeSelector != null)
				{
					// When a selector is given, it picks the action type per entry; otherwise the
					// item gets null.
					heroActionType = _targetHeroActionData.HeroActionTypeSelector(entry);
				}
				heroSelectItem.Init(_logic, _guiManager, _dataCenter, hero.HeroId, true, _targetHeroActionData.ReplacingHeroId, heroActionType);
				heroSelectItem.OnHero += OnHero;
				// The disabler returns a reason text. A non-null text disables the item and shows
				// that text, while null leaves it usable.
				string text = _targetHeroActionData.HeroDisabler?.Invoke(entry);
				if (text != null)
				{
					heroSelectItem.Disable(text);
				}
				_elements.Add(heroSelectItem);
				Hero hero2 = ((IDictionary<int, Hero>)_logic.Data.self.heroes)[hero.HeroId];
				((UnityEngine.Object)heroSelectItem.gameObject).name = hero2.defId;
				return;
			}
			ScreenHeroSelectEntry.HeroBoostConsumable consumable = entry as ScreenHeroSelectEntry.HeroBoostConsumable;
			if (consumable != null)
			{
				HeroBoostConsumableElement heroBoostConsumableElement = _heroBoostConsumablePrefab.InstantiateInParent<HeroBoostConsumableElement>(_itemsParent.transform, false);
				heroBoostConsumableElement.Init(_logic.Defs.heroBoostConsumables[consumable.DefId], consumable.Count, false);
				heroBoostConsumableElement.Clicked += delegate
				{
					ConfirmReturningHome(delegate
					{
						SimpleDialog simpleDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
						simpleDialog.InitYesNoDialog("heroes_select_goto_boost_dialog_title", "heroes_select_goto_boost_dialog_text", "goto_button", "sell_button");
						simpleDialog.OnYesCallback += delegate
						{
							// The boost dialog opens, and this screen closes, only when
							// GotoUnavailableMercCenter returns false. Consumables of type
							// "material" open the weapon development department; all other types
							// open the powerup category.
							if (!BoostHeroDialog.GotoUnavailableMercCenter(_dataCenter, _guiManager))
							{
								Close();
								_guiManager.Show<BoostHeroDialog>(DisplayMode.Popup).Init(null, (_logic.Defs.heroBoostConsumables[consumable.DefId].type == "material") ? BoostHeroDialog.MercLabType.WeaponDevelopmentDepartment : BoostHeroDialog.MercLabType.PowerupCategory);
							}
						};
						simpleDialog.OnNoCallback += delegate
						{
							SellConsumableDialog sellConsumableDialog = _guiManager.Show<SellConsumableDialog>(DisplayMode.Popup);
							sellConsumableDialog.Init(consumable.DefId);
							sellConsumableDialog.Sold += delegate
							{
								// After a sale, the consumable tab is rebuilt so the counts are
								// current. TabChanged rebuilds only if that tab's toggle is still
								// on.
								TabChanged(_tabs.First((HeroSelectTab t) => t.Kind == HeroSelectTabKind.Consumable));
							};
						};
					});
				};
				_elements.Add(heroBoostConsumableElement);
				((UnityEngine.Object)heroBoostConsumableElement.gameObject).name = consumable.DefId;
				return;
			}
			ScreenHeroSelectEntry.HeroPart heroPart = entry as ScreenHeroSelectEntry.HeroPart;
			if (heroPart != null)
			{
				HeroPartElement heroPartElement = _heroPartPrefab.InstantiateInParent<HeroPartElement>(_itemsParent.transform, false);
				heroPartElement.Init(_logic, _dataCenter, _guiManager, heroPart.DefId);
				_elements.Add(heroPartElement);
				((UnityEngine.Object)heroPartElement.gameObject).name = heroPart.DefId;
				return;
			}
			ScreenHeroSelectEntry.AddHero obj = entry as ScreenHeroSelectEntry.AddHero;
			if (obj != null)
			{
				HeroSelectItem heroSelectItem2 = _itemPrefab.InstantiateInParent<HeroSelectItem>(_itemsParent.transform, false);
				heroSelectItem2.InitAddHero();
				heroSelectItem2.OnAddHero += delegate
				{
					ConfirmReturningHome(GotoPremiumMarket);
				};
				_elements.Add(heroSelectItem2);
			}
		}

		/// <summary>
		/// On a clan screen the player must confirm first. The screen then closes with its
		/// animation disabled, and the callback runs after ReturnHome. Outside a clan screen the
		/// callback runs at once, and cancelling the dialog does nothing.
		/// </summary>
		private void ConfirmReturningHome(System.Action callback)
		{
			if (_isClanScreen)
			{
				SimpleDialog simpleDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
				simpleDialog.InitYesNoDialog("goto_base_title", "goto_base_question", "goto_button", "cancel_button");
				simpleDialog.OnYesCallback += delegate
				{
					DisableAnimation();
					Close();
					GameStateManager.ReturnHome(callback);
				};
			}
			else
			{
				callback();
			}
		}

		/// <summary>
		/// An unknown name logs a warning and changes nothing. Otherwise all tab counters refresh
		/// first, then the matching view refreshes its content.
		/// </summary>
		public void UpdateElement(string name)
		{
			MarketElementBase element = GetElement(name);
			if (!(element == null))
			{
				UpdateTabs();
				element.UpdateContent();
			}
		}

		[CanBeNull]
		private MarketElementBase GetElement(string name)
		{
			foreach (MarketElementBase element in _elements)
			{
				if (((UnityEngine.Object)element).name == name)
				{
					return element;
				}
			}
			Debug.LogWarning("hero select element not found: " + name);
			return null;
		}

		public void InitBoostButton()
		{
			_boostButtonContainer.SetActive(true);
			// Without a mercenary center level, the button is only desaturated; it stays active.
			if (!_dataCenter.PlayerModel.MercenaryCenterLevel.HasValue)
			{
				GuiEffect.Desaturate(_boostButton, true);
			}
			SetupScreenMain();
		}

		/// <summary>
		/// The screen closes only if TryCreate returned a dialog.
		/// </summary>
		public void OnBoostAndFuseClicked()
		{
			BoostHeroDialog boostHeroDialog = BoostHeroDialog.TryCreate(_dataCenter, _guiManager, DisplayMode.Popup);
			if (boostHeroDialog != null)
			{
				boostHeroDialog.Init(null, BoostHeroDialog.MercLabType.PowerupCategory);
				Close();
			}
		}

		protected void SetupScreenMain()
		{
			_guiManager.TryGet<ScreenMain>(delegate(ScreenMain sc)
			{
				sc.UpdateView();
			});
		}

		/// <summary>
		/// The callback runs after Close, so it sees the screen already closed.
		/// </summary>
		public void OnCloseClick()
		{
			Close();
			if (_closeCallback != null)
			{
				_closeCallback();
			}
		}

		/// <summary>
		/// After the base close, another GUI is shown. In a carrier preview, the enemy clan's info
		/// is fetched and its clanData is shown once the callback arrives; in every other state,
		/// the player's own clan is shown.
		/// </summary>
		public override void Close()
		{
			base.Close();
			if (GameStateManager.GameState.IsCarrier && GameStateManager.GameState.IsPreview)
			{
				_dataCenter.ClanManager.GetClanInfo(_logic.Clan.war.enemyClanId, false, delegate(ClanInfoManager.ClanInfo info)
				{
					GuiManagerTools.ShowGui(_guiManager, _dataCenter, info.clanData);
				});
			}
			else
			{
				GuiManagerTools.ShowGui(_guiManager, _dataCenter, _logic.Clan);
			}
		}

		protected virtual void OnDestroy()
		{
			SetupScreenMain();
			_closeCallback = null;
			OnHeroSelect = null;
		}

		/// <summary>
		/// Closes this screen and opens a fresh one so chest contents show up. Only the action data
		/// carries over: the close callback, boost button and clan flag return to their defaults.
		/// </summary>
		private void OnOpenChestComplete()
		{
			_guiManager.Close(this);
			ScreenHeroSelect obj = _guiManager.Show<ScreenHeroSelect>(DisplayMode.Screen);
			obj.Init(_targetHeroActionData);
		}

		/// <summary>
		/// In the carrier state, the player confirms and returns home before the premium market
		/// opens; otherwise the market opens at once.
		/// </summary>
		private void GotoPremiumMarket()
		{
			System.Action showScreenMarketHandler = delegate
			{
				_guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium);
			};
			if (GameStateManager.GameState.IsCarrier)
			{
				SimpleDialog simpleDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
				simpleDialog.InitYesNoDialog("goto_base_title", "goto_base_question", "goto_button", "cancel_button");
				simpleDialog.OnYesCallback += delegate
				{
					DisableAnimation();
					Close();
					GameStateManager.ReturnHome(showScreenMarketHandler);
				};
			}
			else
			{
				showScreenMarketHandler();
			}
		}

		/// <summary>
		/// Clicks that arrive while the screen is closing are ignored, so a hero cannot be placed
		/// twice.
		/// </summary>
		private void OnHero(int heroId, Models.HeroActionData heroActionData)
		{
			if (_closing)
			{
				return;
			}
			PlacingHeroController.PlaceHero(_logic, _dataCenter, _guiManager, heroId, heroActionData, _targetHeroActionData, OnHeroSelect, Close);
		}

		public void SetScrollLock(bool value)
		{
			_scrollRect.enabled = !value;
		}

		/// <summary>
		/// Among elements carrying a SpecialButton, the last one with the given name is found, and
		/// the grid is shifted sideways to bring it into view. With localPosition.x 500, width 200
		/// and left padding 20, the anchored x becomes -(500 - 100 - 20) = -380. If no button
		/// matches, nothing moves.
		/// </summary>
		public void ShowItem(string element)
		{
			List<Tutorial.SpecialButton> list = (from a in _elements
				select ((Component)a).GetComponent<Tutorial.SpecialButton>() into buttonIfExist
				where buttonIfExist != null
				select buttonIfExist).ToList();
			Tutorial.SpecialButton specialButton = Tutorial.Helpers.GuiHelper.FindLastButtonWithName(element, list);
			if (specialButton != null)
			{
				RectTransform rectTransform = specialButton.transform as RectTransform;
				if (rectTransform != null)
				{
					RectTransform rectTransform2 = (RectTransform)_itemsParent.transform;
					rectTransform2.anchoredPosition = new Vector2(0f - (rectTransform.localPosition.x - rectTransform.sizeDelta.x / 2f - (float)_itemsParent.padding.left), rectTransform2.anchoredPosition.y);
				}
			}
		}

		private void PrepareToAnimation()
		{
			// At quality level 0, elements are neither prepared nor animated.
			if (QualitySettings.GetQualityLevel() == 0)
			{
				return;
			}
			int currentElementIndex = GetCurrentElementIndex();
			for (int i = currentElementIndex; i < _elements.Count; i++)
			{
				_elements[i].PrepareToShowAnimation();
			}
			_currentElementIndex = currentElementIndex;
		}

		/// <summary>
		/// Returns 0, so preparation and animation always start from the first element.
		/// </summary>
		private int GetCurrentElementIndex()
		{
			int result = 0;
			return result;
		}

		private void RunAnimation()
		{
			if (QualitySettings.GetQualityLevel() == 0)
			{
				return;
			}
			// A start index saved by PrepareToAnimation is used once; without one, the index is
			// computed again.
			if (_currentElementIndex != -1)
			{
				_currentElementAnimated = _currentElementIndex;
				_currentElementIndex = -1;
			}
			else
			{
				_currentElementAnimated = GetCurrentElementIndex();
			}
			RunAnimationElement();
		}

		private void RunAnimationElement()
		{
			// Each element is shown and starts the next one from its completion callback, with 0.15
			// passed per element; the index is counted first, as the callback may come within the
			// call. The chain stops when the index reaches the element count.
			if (_currentElementAnimated < _elements.Count)
			{
				MarketElementBase element = _elements[_currentElementAnimated++];
				element.PlayShowAnimation(delegate
				{
					element.ResetAnimationState();
					RunAnimationElement();
				}, 0.15f);
			}
		}

		/// <summary>
		/// Does nothing unless an empty consumable or part tab has set an action.
		/// </summary>
		public void NoItemsGotoClick()
		{
			if (_noItemsAction != null)
			{
				_noItemsAction();
			}
		}

		/// <summary>
		/// Closes the screen and reports the back press as handled.
		/// </summary>
		public override bool OnAndroidBackButton()
		{
			Close();
			return true;
		}

		private void UpdateTabs()
		{
			HeroSelectTab[] tabs = _tabs;
			for (int i = 0; i < tabs.Length; i++)
			{
				tabs[i].UpdateCounter();
			}
		}

		public override bool InOwnCanvas()
		{
			return true;
		}

		/// <summary>
		/// Carousel views get their hero and add-hero handlers here. Their data environment is set
		/// by the callback that TabChanged passes to the carousel.
		/// </summary>
		public ICarouselItem<ScreenHeroSelectEntry> Create()
		{
			HeroSelectItem heroSelectItem = _itemPrefab.InstantiateInParent<HeroSelectItem>(_itemsParent.transform, false);
			heroSelectItem.OnAddHero += delegate
			{
				ConfirmReturningHome(GotoPremiumMarket);
			};
			heroSelectItem.OnHero += OnHero;
			return heroSelectItem;
		}
	}
}
