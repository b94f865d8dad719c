/*
 * Drives one cell of a hero selection list, which shows one of three panels: an owned or unowned
 * hero card, a chest with a count, or an add-hero placeholder. The carousel calls SetEnvironment
 * first to supply shared logic, data and the target's action settings. It then calls Init with an
 * entry, which dispatches by entry type to the hero, chest or add-hero setup. OnClick then routes
 * by the resulting state: a disable reason shows an alert, a hero raises OnHero, a chest opens
 * through OpenChestManager, and otherwise OnAddHero fires. Clear resets the hero reference and the
 * disabled look.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Data;
using Elravan.Resources;
using Rambo.Fx.Chest;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroSelectItem : MarketElementBase, IChestInfoItem, ICarouselItem<ScreenHeroSelectEntry>
	{
		//---------------------------------------
		#region Serialized Fields
		//---------------------------------------

		[SerializeField]
		private SpecialButton _mainButton;
		[SerializeField]
		private RectTransform _heroBlock;
		[SerializeField]
		private RectTransform _emptyBlock;
		[SerializeField]
		private Text _emptyBlockText;
		[SerializeField]
		private Text _disabledText;
		[SerializeField]
		private GameObject _infoButton;
		[SerializeField]
		private Image _statusImage;
		[SerializeField]
		private Image _blackout;
		[SerializeField]
		private HeroCardInfoMediator _heroInfo;
		[SerializeField]
		private SpritesMap _spriteMap;
		[SerializeField]
		private RectTransform _chestBlock;
		[SerializeField]
		private Image _chestImage;
		[SerializeField]
		private Text _chestCountText;
		[SerializeField]
		private Text _chestName;
		[SerializeField]
		private Text _chestDescription;

		#endregion

		//---------------------------------------
		#region Fields
		//---------------------------------------

		private ISharedLogic _sharedLogic;
		private DataCenter _dataCenter;
		private HeroModel _hero;
		private HeroActionData _heroActionData;
		/// <summary>
		/// Set by the owned-hero Init; when false, the info button is hidden.
		/// </summary>
		private bool _showButtons;
		/// <summary>
		/// A non-null value means the cell is disabled. OnClick then shows this text as an alert
		/// instead of acting, and Clear undoes the grey look.
		/// </summary>
		private string _disableReason;
		/// <summary>
		/// Passed to the info dialog in ShowInfo; null when no hero is being replaced.
		/// </summary>
		private int? _replaceHero;
		/// <summary>
		/// Set by SetEnvironment and read by Init(ScreenHeroSelectEntry), so it must be assigned
		/// before that Init runs.
		/// </summary>
		private HeroActionData _targetHeroActionData;
		/// <summary>
		/// Subscribed to OpenChestManager.Complete when a chest cell is clicked; may be null.
		/// </summary>
		private Action _chestCallback;
		/// <summary>
		/// Keys recognised in the args of the unowned-hero Init, each boxed as a
		/// KeyValuePair&lt;string, int&gt;.
		/// </summary>
		private const string FUSION_COUNTER_KEY = "fusionCounter";
		private const string HERO_LEVEL_KEY = "heroLevel";

		#endregion

		//---------------------------------------
		#region Events
		//---------------------------------------
		public event Action<int, HeroActionData> OnHero;
		/// <summary>
		/// Raised on click when the cell holds no disable reason, no hero and no chest entry. Both
		/// events are cleared in OnDestroy.
		/// </summary>
		public event Action OnAddHero;

		#endregion

		//---------------------------------------
		#region Properties
		//---------------------------------------
		public int HeroId { get; private set; }
		public string DefId { get; private set; }

		/// <summary>
		/// Shorthand for the unowned-hero Init with maxLevel false, so the levels come from args.
		/// </summary>
		public void Init(ISharedLogic sharedLogic, GuiManager guiManager, string defId, params object[] args)
		{
			Init(sharedLogic, guiManager, defId, false, args);
		}

		public ScreenHeroSelectEntry Data { get; private set; }

		public RectTransform Rect { get { return (RectTransform)transform; } }

        /// <summary>
        /// Calls GetComponent on every access and returns null if the object has no LayoutElement.
        /// </summary>
        public LayoutElement LayoutElement { get { return GetComponent<LayoutElement>(); } }
		#endregion

		/// <summary>
		/// Toggles the Button component only if one exists; otherwise does nothing.
		/// </summary>
		public void EnableButton(bool enable)
		{
			Button btn = GetComponent<Button>();

			if (btn != null)
			{
				btn.enabled = enable;
			}
		}

		/// <summary>
		/// Must run before Init(ScreenHeroSelectEntry), which reads the fields set here.
		/// </summary>
		public void SetEnvironment(ISharedLogic sharedLogic, GuiManager guiManager, DataCenter dataCenter,
			HeroActionData targetHeroActionData, Action chestCallback)
		{
			this._guiManager = guiManager;
			this._sharedLogic = sharedLogic;
			this._dataCenter = dataCenter;
			this._targetHeroActionData = targetHeroActionData;
			this._chestCallback = chestCallback;
		}

		//-------------------------------------
		public void Init(ScreenHeroSelectEntry data)
		{
			Data = data;
			// For hero entries, the target settings may override the action type and may return a
			// disable reason for this entry.
			var heroEntry = data as ScreenHeroSelectEntry.Hero;
			if (heroEntry != null)
			{
				HeroActionType? heroActionType = null;
				if (_targetHeroActionData.HeroActionTypeSelector != null)
				{
					// The selector picks the badge type for this hero; without a selector, the
					// model's own action type is kept.
					heroActionType = _targetHeroActionData.HeroActionTypeSelector(heroEntry);
				}
				Init(_sharedLogic, _guiManager, _dataCenter, heroEntry.HeroId, true,
					_targetHeroActionData.ReplacingHeroId, heroActionType);

				// A non-null reason from the disabler greys out the cell and blocks its click
				// action.
				string disableReason = _targetHeroActionData.HeroDisabler == null
					? null
					: _targetHeroActionData.HeroDisabler(data);
				if (disableReason != null)
				{
					Disable(disableReason);
				}

				// The hero id must be present in the player's heroes dictionary in shared logic
				// data.
				var heroData = _sharedLogic.Data.self.heroes[heroEntry.HeroId];
				gameObject.name = heroData.defId;
			}
			else if (data is ScreenHeroSelectEntry.Chest)
			{
				var chestEntry = (ScreenHeroSelectEntry.Chest)data;
				InitChest(chestEntry.DefId, chestEntry.Count);
			}
			else if (data is ScreenHeroSelectEntry.AddHero)
			{
				InitAddHero();
			}
		}

		/// <summary>
		/// Resets only the hero reference and the disabled state; the panels, badges and Data stay
		/// until the next Init. The effect reset runs only if the cell had been disabled.
		/// </summary>
		public void Clear()
		{
			_hero = null;
			if (_disableReason != null)
			{
				_disableReason = null;
				_disabledText.text = string.Empty;
				_disabledText.gameObject.SetActive(false);
				GuiEffect.Reset(gameObject);
			}
		}

		public void Destroy()
		{
			UnityEngine.Object.Destroy(gameObject);
		}

		//-------------------------------------
		public void Init(ISharedLogic sharedLogic, GuiManager guiManager, string defId, bool maxLevel = false,
			params object[] args)
		{
			// Sets up the base element, then shows the hero panel for a hero identified only by
			// def id rather than an owned hero id.
			Init(guiManager);
			_sharedLogic = sharedLogic;
			DefId = defId;
			_emptyBlock.gameObject.SetActive(false);
			_chestBlock.gameObject.SetActive(false);
			_heroBlock.gameObject.SetActive(true);

			int fusionCounter = 0;
			int heroLevel = 0;
			// Reads fusionCounter and heroLevel from the args; other items are ignored, and a
			// missing key leaves 0. For example, a single pair (heroLevel, 5) gives level 5 and
			// fusion 0.
			foreach (object arg in args)
			{
				var pair = arg as KeyValuePair<string, int>?;
				if (pair.HasValue)
				{
					if (pair.Value.Key == FUSION_COUNTER_KEY)
					{
						fusionCounter = pair.Value.Value;
					}
					if (pair.Value.Key == HERO_LEVEL_KEY)
					{
						heroLevel = pair.Value.Value;
					}
				}
			}

			// The info button is always hidden on this unowned-hero path.
			_infoButton.SetActive(false);

			if (maxLevel)
			{
				// With maxLevel, the card uses the last index of each table; for example, 10 boost
				// levels give index 9.
				int maxBoostLevel = _sharedLogic.Defs.heroBoostLevels.Length - 1;
				int maxFuse = _sharedLogic.Defs.heroFuses.Length - 1;
				_heroInfo.InitUnownedHero(_sharedLogic, DefId, maxBoostLevel, maxFuse);
			}
			else
			{
				_heroInfo.InitUnownedHero(_sharedLogic, DefId, heroLevel, fusionCounter);
			}

			if (_blackout != null)
			{
				// Gives this cell its own material instance, so Blackout's colour change does not
				// affect other images that share the original material.
				Material material = Instantiate(_blackout.material) as Material;
				material.name = _blackout.material + "_COPY";
				_blackout.material = material;
			}
			InitHeroActionData();
		}

		//-------------------------------------
		public void Init(ISharedLogic sharedLogic, GuiManager guiManager, DataCenter dataCenter, int heroId,
			bool showButtons = true, int? replaceHero = null, HeroActionType? heroActionType = null)
		{
			// Sets up the base element, then loads the owned hero from the heroes model; the id
			// must exist there.
			Init(guiManager);
			_replaceHero = replaceHero;
			_sharedLogic = sharedLogic;
			_dataCenter = dataCenter;
			HeroId = heroId;
			_hero = _dataCenter.HeroesModel.Heroes[HeroId];
			// Combines def id and hero id, so two copies of the same hero get different tutorial
			// names.
			_mainButton.TutorialName = "HeroButton-" + _hero.Data.defId + "-" + HeroId;
			_heroActionData = _dataCenter.HeroesModel.GetHeroAction(HeroId);
			if (heroActionType.HasValue)
			{
				// Overrides the type on the object returned by GetHeroAction, and the badge below
				// uses that overridden type.
				_heroActionData.Type = heroActionType.Value;
			}
			_showButtons = showButtons;
			_emptyBlock.gameObject.SetActive(false);
			_chestBlock.gameObject.SetActive(false);
			_heroBlock.gameObject.SetActive(true);
			// Only hides the button; a true value leaves the info button in whatever state it
			// already had.
			if (!_showButtons)
			{
				_infoButton.SetActive(false);
			}
			_heroInfo.InitOwnedHero(_sharedLogic, _dataCenter, _hero.Id);
			InitHeroActionData();
			UpdateStatusIcon();
		}

		public void InitAddHero()
		{
			_heroBlock.gameObject.SetActive(false);
			_chestBlock.gameObject.SetActive(false);
			_emptyBlock.gameObject.SetActive(true);
			_emptyBlockText.text = Locale.TryGet("add_hero");
		}

		/// <summary>
		/// The chest id must exist in the chest defs; the image is resized to the loaded icon's
		/// native size.
		/// </summary>
		private void InitChest(string chestId, int count)
		{
			_heroBlock.gameObject.SetActive(false);
			_emptyBlock.gameObject.SetActive(false);
			_chestBlock.gameObject.SetActive(true);
			var chestDef = _sharedLogic.Defs.chests[chestId];
			_chestImage.sprite = ResourceStorage.Instance.Get<Sprite>(chestDef.icon).Asset;
			_chestImage.SetNativeSize();
			_chestCountText.text = count.ToString();
			_chestName.text = Locale.TryGet(chestDef.name);
			_chestDescription.text = Locale.TryGet(chestDef.desc);
		}

		/// <summary>
		/// Drops all subscribers so handlers are not held after the cell is destroyed.
		/// </summary>
		public void OnDestroy()
		{
			OnHero = null;
			OnAddHero = null;
		}

		/// <summary>
		/// Hides the badge first, so null action data or a type without a case leaves no badge.
		/// Base, Squad and Mine each map to a sprite-map key.
		/// </summary>
		private void InitHeroActionData()
		{
			_statusImage.sprite = null;
			_statusImage.gameObject.SetActive(false);
			if (_heroActionData == null)
			{
				return;
			}

			switch (_heroActionData.Type)
			{
				case HeroActionType.Base:
					_statusImage.gameObject.SetActive(true);
					_statusImage.sprite = _spriteMap.GetSprite("base");
					break;
				case HeroActionType.Squad:
					_statusImage.gameObject.SetActive(true);
					_statusImage.sprite = _spriteMap.GetSprite("squad");
					break;
				case HeroActionType.Mine:
					_statusImage.gameObject.SetActive(true);
					_statusImage.sprite = _spriteMap.GetSprite("mines");
					break;
			}
		}

		/// <summary>
		/// Checks run in priority order: a disable reason wins over everything, then a hero, then a
		/// chest entry, and otherwise the add-hero event fires.
		/// </summary>
		public void OnClick()
		{
			if (_disableReason != null)
			{
				_guiManager.ShowAlert(_disableReason);
				return;
			}

			if (_hero != null)
			{
				if (OnHero != null)
				{
					OnHero(HeroId, _heroActionData);
				}
				_hero.Touch(true);
				return;
			}

			var chestEntry = Data as ScreenHeroSelectEntry.Chest;
			if (chestEntry != null)
			{
				// A new manager is created on every chest click, and the optional callback runs
				// when its Complete event is raised.
				var openChestManager = new OpenChestManager(_sharedLogic, _guiManager, _dataCenter);
				if (_chestCallback != null)
				{
					openChestManager.Complete += _chestCallback;
				}
				openChestManager.OpenChest(chestEntry.DefId);
				return;
			}

			if (OnAddHero != null)
			{
				OnAddHero();
			}
		}

		/// <summary>
		/// Opens the hero info dialog as a popup listing all of the player's heroes and passes the
		/// hero to be replaced, if any.
		/// </summary>
		public void ShowInfo()
		{
			_guiManager.Show<InfoHeroDialog>(DisplayMode.Popup, true)
				.Init(HeroId, _sharedLogic.Data.self.heroes.Values, true, _replaceHero);
		}

		public void SpeedUpHero()
		{
			GuiManagerTools.ShowHeroSpeedupDialog(_guiManager, _hero);
		}

		/// <summary>
		/// Stores the reason, shows it and desaturates the cell; Clear reverses all three.
		/// </summary>
		public void Disable(string reason)
		{
			_disableReason = reason;
			_disabledText.text = reason;
			_disabledText.gameObject.SetActive(true);
			GuiEffect.Desaturate(gameObject, true);
		}

		/// <summary>
		/// Values above 0 show the overlay with its alpha set to the value, so 0.5 gives a
		/// half-transparent overlay; 0 or less hides it.
		/// </summary>
		public void Blackout(float blackout)
		{
			if (blackout > 0f)
			{
				_blackout.gameObject.SetActive(true);
				_blackout.material.SetColor("_Color", new Color(1f, 1f, 1f, blackout));
			}
			else
			{
				_blackout.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Shows the new badge only when the hero is set and IsNew is true; unowned heroes, chests
		/// and placeholders get none.
		/// </summary>
		protected override void UpdateStatusIcon()
		{
			if (_hero != null && _hero.IsNew())
			{
				_statusIcon.enabled = true;
				_statusIcon.sprite = _spriteMap.GetSprite("status_new");
				return;
			}
			_statusIcon.enabled = false;
		}
	}
}
