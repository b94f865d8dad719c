/*
 * Drives the main HUD screen. It shows the player's name, level, experience bar, rating and
 * resource bars, plus builder threads, a shield countdown, and gift, offer and clan-war
 * indicators. There are also two slide-in info panels, one for battle reports and one for tasks.
 * Init must run first: it starts the countdown labels, fills the bars once through InitValues,
 * subscribes to player, map, clan, offer, camera and GUI events, creates MarketManager and ends in
 * PostInit. Scheduled tick events hide indicators when their end time passes, and
 * checkOffersRowActivity hides the whole offers row when all four indicators are hidden. Dispose
 * reverses the subscriptions and disposes the ticks, while OnDestroy detaches only the GUI-stack,
 * buff and tutorial handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Common;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.UI;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;


namespace Rambo.Gui.Controllers
{
public class ScreenMain : GuiController
{
	/// <summary>
	/// Raised when the battle reports panel or the tasks panel opens. OnDestroy sets it to null,
	/// which drops every listener.
	/// </summary>
	public event Action OnInfoPanelOpen;

	[SerializeField] private Button _addButton;
	[SerializeField] private Button _addRealButton;
	[SerializeField] private Button _addBuildersButton;
	[SerializeField] private Button _addShieldButton;
	[SerializeField] private GameObject _addObject;
	[SerializeField] private GameObject _addRealObject;
	[SerializeField] private GameObject _addBuildersObject;
	[SerializeField] private GameObject _addShieldObject;
	[SerializeField] private Text _levelLabel;
	[SerializeField] private Button _levelButton;
	[SerializeField] private Text _fpsLabel;
	[SerializeField] private StagedProgressBar _exp;
	[SerializeField] private ProgresBase _real;
	[SerializeField] private ProgresBase _builders;
	[SerializeField] private ProgresBase _product;
	[SerializeField] private ProgresBase _wood;
	[SerializeField] private ProgresBase _iron;
	[SerializeField] private ProgresBase _stone;
	[SerializeField] private ProgresBase _bucks;
	[SerializeField] private LevelTooltip _levelTooltip;
	[SerializeField] private ResourceTooltip _resourceTooltip;
	[SerializeField] private SimpleTooltip _ratingTooltip;

	[SerializeField] private Text _shieldStatusText;
	[SerializeField] private GameObject _ratingObject;
	[SerializeField] private Text _rating;
	/// <summary>
	/// Defaults to an empty array, so EnableObjects loops zero times when nothing is assigned in
	/// the inspector.
	/// </summary>
	[SerializeField] private GameObject[] _mineRestrictionObjects = new GameObject[0];
	[SerializeField] private RectTransform _battleReportsContainer;
	[SerializeField] private GameObject _battleReportsPrefab;
	[SerializeField] private StretchCounter _battleReportsCounter;
	[SerializeField] private RectTransform _tasksContainer;

	[SerializeField] private Text _nameText;

    [SerializeField] private InboxGiftIndicator _inboxGift;
    [SerializeField] private CountdownLabel _localOffer;
    [SerializeField] private CountdownLabel _globalOffer;
	[SerializeField] private ClanWarIndicator _clanWar;

	[SerializeField] private GameObject _offersRow;
	
	[SerializeField] private TaskListMediator _taskList;

    /// <summary>
    /// Maps resource ids to their bars. InitValues fills it, and resource events or clicks with ids
    /// that are not keys here are ignored.
    /// </summary>
    private readonly Dictionary<string, ProgresBase> _resources = new Dictionary<string, ProgresBase>();

    /// <summary>
    /// Set only at the very end of InitValues, so repeated Init calls skip re-adding keys and
    /// re-subscribing the player model handlers.
    /// </summary>
    private bool _isValuesInited = false;

	/// <summary>
	/// Starts at -1 so the first OnLvlChanged call with any real level passes the equality check
	/// and writes the label.
	/// </summary>
	private int _curLevel = -1;

    public MarketManager MarketManager { get; private set; }

    /// <summary>
    /// Each tick handle is disposed and replaced whenever its indicator is recomputed, so only one
    /// pending hide or refresh exists per indicator.
    /// </summary>
    private ITickEvent _localPackTick;
    private ITickEvent _globalPackTick;
    private ITickEvent _clanWarTick;
    private ITickEvent _giftTick;

    public TaskListMediator TaskList { get { return _taskList; } }

    /// <summary>
    /// Handle of the repeating shield countdown timer. InitShieldStatus stops it before starting a
    /// new one.
    /// </summary>
    private IEnumerator _updateShieldStatusTimer = null;

    /// <summary>
    /// Looks up tooltips lazily, including inactive ones, and caches the result after the first
    /// access. Tooltip children added later are not found.
    /// </summary>
    private Tooltip[] Tooltips {
        get {
            _tooltips = _tooltips ?? GetComponentsInChildren<Tooltip>(true);
            return _tooltips;
        }
    }
    private Tooltip[] _tooltips;
    
    private void InitValues()
    {
    	if(_isValuesInited)
    		return;

    	_resources.Clear();
    	_resources.Add("product", _product);
    	_resources.Add("bucks", _bucks);
    	_resources.Add("wood", _wood);
    	_resources.Add("stone", _stone);
    	_resources.Add("iron", _iron);
        _resources.Add("real", _real);

        // Stage thresholds start at 0, followed by each level's exp in table order. For a table
        // with exps 100 and 250, the stages are [0, 100, 250].
        var levels = new List<int> { 0 };
        foreach (PlayerLevelDef lvlDef in _logic.Defs.playerLevelsTable)
        {
            levels.Add(lvlDef.exp);
        }

        _exp.SetCapacityStages(levels.ToArray());
        // The bar's stage index becomes the level, so the level label follows the bar as
        // experience crosses thresholds.
        _exp.OnStageCapacityChanged += OnProgressBarLevelChanged;


        _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
        _dataCenter.PlayerModel.NameChanged += OnNameChanged;
        _dataCenter.PlayerModel.ExpChanged += OnExpChanged;
    	_dataCenter.PlayerModel.RatingChanged += OnRatingChanged;
        _dataCenter.PlayerModel.ResourceLimitChanged += OnResourceLimitChanged;

        _dataCenter.BattleReportsManager.ReportsCountChanged += UpdateNewBattleReportsCount;

		// The handlers only react to later changes, so the current level, experience, rating and
		// unviewed report count are pushed in once here.
		OnLvlChanged(_dataCenter.PlayerModel.Level);
		_exp.SetValue(_dataCenter.PlayerModel.Experience, false);
		OnRatingChanged(_dataCenter.PlayerModel.BattleRating);
        UpdateNewBattleReportsCount();

        IEnumerable<string> available_resources = _dataCenter.PlayerModel.GetAvailableResources();
        var resources = new string[_resources.Count];
        _resources.Keys.CopyTo(resources, 0);
        foreach (string resource_id in resources)
        {
            ProgresBase res = _resources[resource_id];
            // A bar is hidden when the available list is null. It is also hidden when its id is
            // not in the list, except for "real", which stays visible whenever the list exists.
            // For example, with ["wood"] available, only wood and real remain shown.
            if (available_resources == null
                || (!available_resources.Contains(resource_id)
                    && (resource_id != "real")))
            {
                res.gameObject.SetActive(false);
                continue;
            }

            // Capacity is set before the value so the bar has its limit when the value arrives.
            res.SetCapacity(_dataCenter.PlayerModel.GetCapacity(resource_id));
            res.SetValue(_dataCenter.PlayerModel.GetResource(resource_id), true);
        }

        _isValuesInited = true;
    }

    /// <summary>
    /// In preview, shows another player's name, level, rating and sprite. Leaving preview restores
    /// the player's own name, rating and the cached level. The level is zero-based, so level 4
    /// shows "5", and a null level shows an empty label.
    /// </summary>
    public void SetPreviewMode(bool isPreview, string name, int? level, int? rating, Sprite sprite)
    {
        InitName(isPreview ? name : _dataCenter.PlayerModel.Name);

        if (!isPreview)
        {
            _levelButton.enabled = true;
            OnRatingChanged(_dataCenter.PlayerModel.BattleRating);
        }
        else
        {
            _levelButton.enabled = false;
        }

        _exp.SetImage(isPreview ? sprite : null);
        _levelLabel.text = isPreview ? (level == null ? string.Empty : (level.Value + 1).ToString()) : (_curLevel + 1).ToString();
        // Outside preview the rating is always visible. In preview it is visible only when a
        // rating was passed.
        _ratingObject.SetActive(!isPreview || rating != null);

        // A non-null rating is written even outside preview, after OnRatingChanged, so the passed
        // value overrides the player's own rating on screen.
        if (rating != null)
        {
            _rating.text = rating.Value.ToString();
        }
    }

    private void EnableObjects(IEnumerable<GameObject> objects, bool enable)
    {
        if (objects == null) return;

        foreach (GameObject obj in objects)
        {
            // Null entries are skipped, so unassigned slots in the array are tolerated.
            if (obj != null) obj.SetActive(enable);
        }
    }

    private void InitName(string name)
    {
        // A null or empty name falls back to the localized "player" text.
        _nameText.text = !string.IsNullOrEmpty(name) ? name : Locale.TryGet("player");
    }

    public void Init()
    {
        // The countdown indicators get the time provider before UpdateView, UpdateGift and the
        // offer updates set their end times.
        _localOffer.Init(_logic.TimeProvider);
        _globalOffer.Init(_logic.TimeProvider);
        _clanWar.Init(_logic.TimeProvider);
        _inboxGift.Init(_logic.TimeProvider);
        
        InitName(_dataCenter.PlayerModel.Name);
    	InitValues();

        // Removing before adding keeps a second Init call from registering the same handler twice.
        _dataCenter.MapModel.OnMapModelInited -= OnMapModelInited;
        _dataCenter.MapModel.OnMapModelInited += OnMapModelInited;

        _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;
		_dataCenter.MapModel.BuildThreadsChanged += OnBuildThreadsChanged;
		// Itemid -1 and a null model are ignored by the handler. The call only seeds the builders
		// bar from the current map model.
		OnBuildThreadsChanged(-1, null);


		// All three tooltips start hidden and are shown later by the click handlers' Init calls.
		_levelTooltip.gameObject.SetActive(false);
		_resourceTooltip.gameObject.SetActive(false);
		_ratingTooltip.gameObject.SetActive(false);

        UpdateView();

        _logic.ClanChanged += OnClanChanged;
        // Called with the current clan so the war handlers and the indicator are set up without
        // waiting for a clan change.
        OnClanChanged(_logic.Clan);

        _taskList.Init(_dataCenter, _logic, _guiManager, this);

        _logic.Data.self.offers.localChanged += OnLocalOfferDataChanged;

        // The packsChanged handlers attach only to offer objects that exist at this point. A later
        // replacement of the local offer is still caught through localChanged, which calls
        // UpdateOffers.
        if (_logic.Data.self.offers.local != null)
        {
            _logic.Data.self.offers.local.packsChanged += OnPacksChanged;
        }

        if (_logic.Data.self.offers.global != null)
        {
            _logic.Data.self.offers.global.packsChanged += OnPacksChanged;
        }

        // OnMapModelInited and SetDisableBadges use MarketManager, so they depend on Init having
        // run.
        MarketManager = new MarketManager(_logic, _dataCenter, _payments);

        // Dragging either camera closes any open battle reports or tasks panel.
        CameraManager.Instance.GetCamera(CameraType.LocalIsland).DragStarted += CloseInfoPanels;
        CameraManager.Instance.GetCamera(CameraType.GlobalMap).DragStarted += CloseInfoPanels;

        _fpsLabel.gameObject.SetActive(false);

        _guiManager.OnGuiStackChanged += OnGuiStackChanged;
        _dataCenter.BuffModel.OnBuffChanged += OnBuffChanged;

        PostInit();
    }

    /// <summary>
    /// A null clan still refreshes the indicator, which then hides it. Otherwise the war handler is
    /// re-attached without duplication and run once for the clan's current war.
    /// </summary>
    private void OnClanChanged(ClanData clanData)
    {
        if (clanData == null)
        {
            UpdateClanWarIndicator();
            return;
        }

        clanData.warChanged -= OnClanWarChanged;
        clanData.warChanged += OnClanWarChanged;

        OnClanWarChanged(clanData.war);
    }

    /// <summary>
    /// The passed war is not read. The handler uses _logic.Clan.war and attaches the stage handler
    /// to it when present.
    /// </summary>
    private void OnClanWarChanged(ClanWarData war)
    {
        if (_logic.Clan.war != null)
        {
            _logic.Clan.war.stageChanged -= OnWarStageChanged;
            _logic.Clan.war.stageChanged += OnWarStageChanged;
        }

        UpdateClanWarIndicator();
    }

    private void OnWarStageChanged(string stage)
    {
        // Stage changes after the war is gone do nothing. Otherwise the indicator is recomputed,
        // because the end time may depend on the stage.
        if (_logic.Clan.war == null) return;

        UpdateClanWarIndicator();
    }

    /// <summary>
    /// Runs PostInit again, so the tutorial dialog hook and the shield status are applied after the
    /// initializer has finished.
    /// </summary>
    public void OnInitializerDone()
    {
        PostInit();
    }

    private void PostInit()
    {
        // The tutorial may be absent. Whenever it exists, showing a tutorial dialog closes the
        // info panels.
        if (_dataCenter.Tutorial != null)
            _dataCenter.Tutorial.OnDialogShow += OnTutorialDialogShow;
        
        InitShieldStatus();
    }

    /// <summary>
    /// Detaches only the handlers registered for the GUI stack, buffs and tutorial. The model, clan
    /// and offer handlers are released in Dispose.
    /// </summary>
    protected void OnDestroy()
    {
        _guiManager.OnGuiStackChanged -= OnGuiStackChanged;
        _dataCenter.BuffModel.OnBuffChanged -= OnBuffChanged;
        if (_dataCenter.Tutorial != null) _dataCenter.Tutorial.OnDialogShow -= OnTutorialDialogShow;

        OnInfoPanelOpen = null;
    }

    public void UpdateView()
    {
        // Every visibility rule below is derived from these state flags, read fresh on each call.
        bool isFight = GameStateManager.GameState.IsFight;
		bool isLocation = GameStateManager.GameState.IsLocation;
		bool isPrimaryOwnedMap = isLocation && _dataCenter.MapModel.IsPrimaryOwnedMap();
        bool isPreview = GameStateManager.GameState.IsPreview;
        bool isGlobalMap = GameStateManager.GameState.IsGlobalMap;
		bool isOurMine = GameStateManager.GameState.IsOurMine;
        bool isTutorial = _dataCenter.Tutorial != null && _dataCenter.Tutorial.IsTutorActive;

        EnableObjects(_mineRestrictionObjects, !isOurMine);

        // The add-resources group is shown on the player's own primary location, on the global
        // map, or in the player's own mine.
        _addObject.SetActive(isPrimaryOwnedMap || isGlobalMap || isOurMine);
        _addRealObject.SetActive(!isFight);
        // In fights the real and shield add buttons are hidden. In preview they stay visible but
        // are not interactable.
        _addRealButton.interactable = !isPreview;
        _addShieldObject.SetActive(!isFight);
        _addShieldButton.interactable = !isPreview;
        _builders.gameObject.SetActive(isPrimaryOwnedMap);

        // While a tutorial is active, the buttons' enabled flags are left untouched here, and only
        // visibility and interactability are updated.
        if (!isTutorial)
        {
            _addRealButton.enabled = !isPreview;
            _addShieldButton.enabled = !isPreview;
        }

        UpdateBuildersButton();
        UpdateGift();
        UpdateOffers();
		UpdateClanWarIndicator();
	}
		
	/// <summary>
	/// The row is visible when at least one of the gift, local offer, global offer or clan war
	/// indicators is active.
	/// </summary>
	void checkOffersRowActivity()
	{
		_offersRow.SetActive(
			_inboxGift.gameObject.activeSelf 
			|| _localOffer.gameObject.activeSelf
			|| _globalOffer.gameObject.activeSelf
			|| _clanWar.gameObject.activeSelf);
	}

    public void UpdateGift()
    {
        // Any earlier scheduled refresh is cancelled, so at most one UpdateGift callback is
        // pending.
        DisposeTick(ref _giftTick);
        List<InboxMessage> messages = _dataCenter.InboxModel.GetItems().Where(i => i.reward != null).ToList();

        if (messages.Count > 0)
        {
            // Messages are sorted by expiry (time plus duration), earliest first. With expiries
            // 500 and 300, the one ending at 300 is shown.
            messages.Sort((i1, i2) => (i1.time + i1.duration).CompareTo(i2.time + i2.duration));
            InboxMessage msg = messages[0];
            double time = msg.time + msg.duration;

            _inboxGift.gameObject.SetActive(true);
            _inboxGift.SetEndTime((long)time);

            // UpdateGift runs again at that expiry, so the next reward message, if any, takes its
            // place, or the indicator hides.
            _giftTick = _logic.GlobalTicks.AddAt(time, UpdateGift);
        }
        else
        {
            _inboxGift.gameObject.SetActive(false);
        }
        checkOffersRowActivity();
    }

    private void UpdateClanWarIndicator()
    {
		var isColony = _dataCenter.MapModel.IsPrimaryOwnedMap();

		// Being in a clan war requires the player's user id to be among the war's members.
		var isInClanWar = _logic.Clan != null
			 && _logic.Clan.war != null 
			 && _logic.Clan.war.members.ContainsKey(_logic.Data.self.userId);

	    // An invitation counts only while the current time is before its expireTime.
	    var isGettingInvitation = _logic.Clan != null && _logic.Clan.warInvitation != null && _logic.TimeProvider.GetTime() < _logic.Clan.warInvitation.expireTime;

        // The indicator appears only on the primary owned map, and only with a live invitation or
        // war membership.
        if (!isColony || (!isInClanWar && !isGettingInvitation))
        {
            _clanWar.gameObject.SetActive(false);
            checkOffersRowActivity();
            return;
        }

        _clanWar.gameObject.SetActive(true);
        if (_clanWarTick != null) { _clanWarTick.Dispose(); _clanWarTick = null; }

	    // A live invitation takes precedence over an ongoing war. It shows the challenge text
	    // instead of a countdown and hides at invitation expiry.
	    if (isGettingInvitation)
        {
            _clanWarTick = _logic.GlobalTicks.AddAt(_logic.Clan.warInvitation.expireTime, () =>
            {
                _clanWar.gameObject.SetActive(false);
            });

            _clanWar.SetText(Locale.TryGet("clan_war_challenge"));
            checkOffersRowActivity();
            return;
        }
        else if (isInClanWar)
        {
            // The end time comes from the war data combined with the clan war defs, and the
            // indicator is scheduled to hide at that time.
            long end = _logic.Clan.war.GetWarEndTime(_logic.Defs.clan.war);

            _clanWarTick = _logic.GlobalTicks.AddAt(end, () =>
            {
                _clanWar.gameObject.SetActive(false);
            });

            _clanWar.SetEndTime(end);
        }
		checkOffersRowActivity();
    }

    /// <summary>
    /// Re-wires the build thread handler for the newly initialized map, reseeds the builders bar
    /// and refreshes MarketManager.
    /// </summary>
    private void OnMapModelInited()
    {
        _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;
        _dataCenter.MapModel.BuildThreadsChanged += OnBuildThreadsChanged;
        OnBuildThreadsChanged(-1, null);
        MarketManager.Update();
    }

    private void UpdateBuildersButton()
    {
        // Only the first builders base on the map is considered. The button is interactable only
        // when that base is upgradable and the game is in a location state.
        List<BuildersBaseModel> builders = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>();
        bool isUpgradable = builders != null && builders.Count > 0 && builders[0].IsUpgradable && GameStateManager.GameState.IsLocation;
        _addBuildersButton.interactable = isUpgradable;

        // The builders bar may also carry its own Button, which follows the same rule.
        var button = _builders.gameObject.GetComponent<Button>();
        if (button != null) button.interactable = isUpgradable;
    }

    private void OnLocalOfferDataChanged(LocalOfferData data)
    {
        UpdateOffers();
    }

    private void OnPacksChanged(string[] strings)
    {
        UpdateOffers();
    }

    private void UpdateOffers()
    {
        // Both offers are evaluated at the same moment, so they see one consistent time.
        double curTime = _logic.TimeProvider.GetTime();

        OfferData localOffer = _logic.Queries.GetActiveLocalOffer(curTime);
        OfferData globalOffer = _logic.Queries.GetActiveGlobalOffer(curTime);

        UpdateOffer(localOffer, _localOffer, ref _localPackTick);
        UpdateOffer(globalOffer, _globalOffer, ref _globalPackTick);

		checkOffersRowActivity();
    }

    /// <summary>
    /// Receives the tick field by ref so it can dispose and replace the caller's handle. The label
    /// hides outside the primary owned location or while a hero selection screen exists.
    /// </summary>
    private void UpdateOffer(OfferData offer, CountdownLabel progress, ref ITickEvent tick)
    {
        bool isColony = GameStateManager.GameState.IsLocation && _dataCenter.MapModel.IsPrimaryOwnedMap();

        if (!isColony || _guiManager.TryGet<ScreenHeroSelect>() != null)
        {
            progress.gameObject.SetActive(false);
            return;
        }

        progress.gameObject.SetActive(offer != null);
        // The old tick is dropped before the new one is scheduled. With no active offer, the label
        // stays hidden and nothing is scheduled.
        if (tick != null) { tick.Dispose(); tick = null; }

        if (offer == null) return;

        tick = _logic.GlobalTicks.AddAt(offer.endTime, () =>
        {
            progress.gameObject.SetActive(false);
        });

        progress.SetEndTime(offer.endTime);
    }

    public void OnGiftPressed()
    {
        // Takes the first reward message in the order GetItems returns it. Pressing the gift with
        // no reward message throws.
        InboxMessage msg = _dataCenter.InboxModel.GetItems().FirstOrDefault(i => i.reward != null);
        if (msg == null) throw new Exception("No reward with gift found");

        _guiManager.Show<InboxWindow>().Init(msg.id);
    }

    public void GlobalOfferPressed()
    {
        _guiManager.Show<OfferDialog>().InitGlobal();
    }

    public void LocalOfferPressed()
    {
        _guiManager.Show<OfferDialog>().InitLocal();
    }

	public void OnClanWarPressed()
	{
        // During a war the button opens the clan global map. Otherwise, for an invitation, it goes
        // to the player's carrier.
        if (_logic.Clan.war != null)
        {
            GameStateManager.OpenClanGlobalMap();
        }
        else
        {
            GameStateManager.GoToOurCarrier();
        }
	}
	
    private void DisposeTick(ref ITickEvent tick)
    {
        // Setting the field to null makes repeated disposal a no-op.
        if (tick == null) return;
        tick.Dispose();
        tick = null;
    }

    public override void Dispose()
    {
        base.Dispose();

        DisposeTick(ref _localPackTick);
        DisposeTick(ref _globalPackTick);
        DisposeTick(ref _clanWarTick);
        DisposeTick(ref _giftTick);

        _logic.Data.self.offers.localChanged -= OnLocalOfferDataChanged;

        if (_logic.Data.self.offers.local != null)
        {
            _logic.Data.self.offers.local.packsChanged -= OnPacksChanged;
        }

        if (_logic.Data.self.offers.global != null)
        {
            _logic.Data.self.offers.global.packsChanged -= OnPacksChanged;
        }

        if (_dataCenter.BattleReportsManager != null)
        {
            _dataCenter.BattleReportsManager.ReportsCountChanged -= UpdateNewBattleReportsCount;
        }

        // Clan handlers are detached only from the clan current at dispose time.
        if (_logic.Clan != null)
        {
            _logic.Clan.warChanged -= OnClanWarChanged;
        }

        _logic.ClanChanged -= OnClanChanged;
        _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
        _dataCenter.PlayerModel.NameChanged -= OnNameChanged;
        _dataCenter.PlayerModel.ExpChanged -= OnExpChanged;
        _dataCenter.PlayerModel.RatingChanged -= OnRatingChanged;
        _dataCenter.PlayerModel.ResourceLimitChanged -= OnResourceLimitChanged;
        
        _dataCenter.MapModel.OnMapModelInited -= OnMapModelInited;
        _dataCenter.MapModel.BuildThreadsChanged -= OnBuildThreadsChanged;

        _taskList.Dispose();

        // Each camera is null-checked because either may no longer exist during teardown.
        GameCamera camera = CameraManager.Instance.GetCamera(CameraType.LocalIsland);
        if (camera != null) camera.DragStarted -= CloseInfoPanels;

        camera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
        if (camera != null) camera.DragStarted -= CloseInfoPanels;

        _exp.OnStageCapacityChanged -= OnProgressBarLevelChanged;

        if (_logic.Clan != null && _logic.Clan.war != null)
        {
            _logic.Clan.war.stageChanged -= OnWarStageChanged;
        }
    }


    /// <summary>
    /// A new limit re-shows the bar even if InitValues hid it, then sets the capacity and re-reads
    /// the current amount.
    /// </summary>
    private void OnResourceLimitChanged(string id, int val)
    {
        if (_resources.ContainsKey(id))
        {
            _resources[id].gameObject.SetActive(true);
            _resources[id].SetCapacity(val);
            _resources[id].SetValue(_dataCenter.PlayerModel.GetResource(id), false);
        }
    }

    private void OnLvlChanged(int lvl)
    {
        if (_curLevel == lvl)
            return;

    	// Levels are zero-based, so level 0 displays "1".
    	_levelLabel.text = string.Format("{0}", lvl + 1);
        _curLevel = lvl;
    }

    private void OnExpChanged(int exp)
    {
        // The level label is not touched here. It changes through the bar's stage event wired in
        // InitValues.
        _exp.SetValue(exp, true);
    }

    private void OnNameChanged(string name)
    {
    	_nameText.text = name;
    }

    private void OnRatingChanged(int rating)
    {
		_rating.text = rating.ToString();
    }

    private void OnResourceChanged(string id, int val)
    {
        if (_resources.ContainsKey(id))
        {
            _resources[id].SetValue(val, false);
        }
    }

    /// <summary>
    /// The bar shows free build threads out of the maximum. For example, max 3 and current 1 show 2
    /// of 3. The event arguments are ignored.
    /// </summary>
    private void OnBuildThreadsChanged(int itemId, IMapItemModel model)
    {
        _builders.SetCapacity(_dataCenter.MapModel.MaxBuildThreads);
        _builders.SetValue(_dataCenter.MapModel.MaxBuildThreads - _dataCenter.MapModel.CurrentBuildThreads, false);
        UpdateBuildersButton();
    }

    public void OnAddRealsClicked()
    {
        ScreenPlayerMarket market = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Overlay);

        if (GameStateManager.GameState.IsPreview)
        {
            // In preview, closing the market re-shows the last preview screen type and
            // reinitializes it. The callback is attached before the market is initialized.
            market.CloseCallback += () =>
            {
                Type screenType = PreviewScreens.ScreenPreview.LastScreenPrivewType();
                var screenPreview = (PreviewScreens.ScreenPreview)_guiManager.Show(screenType, DisplayMode.Overlay);
                screenPreview.Reinit();
            };
        }

        market.Init(MarketType.Premium, "real", true);
    }

    public void OnAddShieldsClicked()
    {
        _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Overlay).Init(MarketType.Premium, "shield", true);
    }

    public void OnAddBuildersClicked()
    {
        List<BuildersBaseModel> builders = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>();
        if (builders != null && builders.Count > 0)
        {
            // Opens the market only for an upgradable base. With no base at all, only a warning is
            // logged.
            if (builders[0].IsUpgradable)
                _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Overlay).Init(MarketType.Premium, "builders_base_name", false);
        }
        else
        {
            Debug.LogWarning("Builders base hasn't been found!");
        }
    }

    public void OnLevelClicked()
	{
	    HideAllTooltips();
        // Passes the displayed level, the exp earned within the current level and that level's
        // span. For example, exp 340 with thresholds 250 and 400 gives 90 of 150.
        _levelTooltip.Init(_dataCenter.PlayerModel.Level + 1, _dataCenter.PlayerModel.Experience - _dataCenter.PlayerModel.CurLevelExperience, _dataCenter.PlayerModel.NextLevelExperience - _dataCenter.PlayerModel.CurLevelExperience);
	}

    public void OnRatingClicked()
    {
        HideAllTooltips();
        _ratingTooltip.Init(Locale.TryGet("rating"), Locale.TryGet("rating_tooltip_label"));
    }

    private void HideAllTooltips()
    {
        // Hides every child tooltip so only the one about to be initialized shows.
        foreach (Tooltip tooltip in Tooltips) tooltip.gameObject.SetActive(false);
    }

    public void OnResourceClicked(string type)
    {
        if (_resources.ContainsKey(type))
        {
            HideAllTooltips();
            ProgresBase progressBar = _resources[type];

            var playerModel = _dataCenter.PlayerModel;
            int tributeRate = _dataCenter.GlobalMapModel.GetResTributeRate(type);
            int maxResourcesInStorage = playerModel.GetCapacity(type);
            int resourceValue = playerModel.GetResource(type);

            // Concealed resources equal the safe box capacity for the type, plus protection
            // percent of any excess. Capacity 1000, amount 3000 and protection 20 give 1000 +
            // 2000*20/100 = 1400. With no safe box, the value is 0.
            int concealedResources = 0;
            var storages = _dataCenter.MapModel.GetMapItems<SafeBoxModel>();
            if (storages != null && storages.Count > 0)
            {
                var storageDef = storages[0].LevelDef;
                concealedResources = storageDef.capacity.ContainsKey(type) ? storageDef.capacity[type] : 0;
                if (resourceValue > concealedResources)
                    concealedResources += (int)((resourceValue - concealedResources) * storageDef.protection / 100.0f);
            }

            _resourceTooltip.Init(type, GetResourceRate(type), tributeRate, resourceValue, maxResourcesInStorage, concealedResources);
            // The tooltip is moved horizontally under the clicked bar and keeps its own vertical
            // position.
            _resourceTooltip.transform.localPosition = new Vector3(progressBar.transform.localPosition.x, _resourceTooltip.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Scales the base rate by 1 plus the summed skill powers. Base 200 with powers 0.1 and 0.15
    /// returns (int)(200*1.25) = 250, truncated toward zero.
    /// </summary>
    private int GetResourceRate(string type)
    {
        int baseRate = _logic.Queries.GetResourceRate(type);

        var bonuses = new Dictionary<string, double>();
        foreach (Hero hero in _logic.Data.self.heroes.Values)
        {
            // Only heroes on the primary map that are placed on a map item contribute.
            if (hero.mapId != _logic.Data.self.primaryMap || hero.mapItemId == null) continue;
            string skillId = _logic.Defs.heroes[hero.defId].skillId;
            HeroSkillEffectDef[] effects = _logic.Defs.heroSkills[skillId].effects;
            for (int i = 0; i < effects.Length; i++)
            {
                HeroSkillEffectDef effect = effects[i];
                RewardIncreaseSkillDef increase = effect.resGenIncrease;

                if (increase == null) continue;
                // An effect with a null resourceId boosts every resource. Otherwise it must match
                // the requested type.
                if (increase.resourceId != null && increase.resourceId != type) continue;

                int lvl = hero.fusionCounter;
                // The hero's fusion counter serves as the skill level, and the effect's index
                // selects which effect's power is calculated.
                double power = _logic.Queries.CalculateSkillPower(skillId, lvl, i);
                if (!bonuses.ContainsKey(type)) bonuses[type] = power;
                else bonuses[type] += power;
            }          
        }

        double bonus = 1.0 + (bonuses.ContainsKey(type) ? bonuses[type] : 0);
        return (int)(baseRate * bonus);
    }

    public void InitShieldStatus()
    {
        // Stops the previous timer so repeated calls never leave two countdowns writing the label.
        this.StopBehaviourTimer(ref _updateShieldStatusTimer);

        double shieldTimeLeft = _dataCenter.BuffModel.GetTimerTimeLeftOfBuffType("shield");

        if (shieldTimeLeft > 0)
        {
            // Time left is treated as milliseconds. While it is positive, a repeating timer
            // started with 1.0 re-reads it and rewrites the label.
            _shieldStatusText.text = Converter.MsToFormatedString((long)shieldTimeLeft, false, false);
            _updateShieldStatusTimer = this.StartBehaviourTimer(1.0f, true, () =>
            {
                double shieldTime = _dataCenter.BuffModel.GetTimerTimeLeftOfBuffType("shield");
                _shieldStatusText.text = Converter.MsToFormatedString((long)shieldTime, false, false);
            });
        }
        else
        {
            _shieldStatusText.text = Locale.TryGet("shield_none_text");
        }
    }

    private void OnBuffChanged(string buffId, string buffType)
    {
        // Only buff changes of type "shield" restart the shield display.
        if (buffType == "shield") InitShieldStatus();
    }

    public void OnProgressBarLevelChanged(int index, int upperValue)
    {
        // Only the stage index is used, and it is treated as the zero-based player level.
        OnLvlChanged(index);
    }

    /// <summary>
    /// Panel state for battle reports: the panel counts as open while the instance exists, and the
    /// coroutine field holds the running slide.
    /// </summary>
    private IEnumerator _battleReportsCoroutine;
    private BattleReportsPanel _battleReportsPanel;
    public void OnBattleReportsButton()
    {
        // A running slide is stopped first, so a new toggle starts from wherever the container
        // currently is.
        if (_battleReportsCoroutine != null)
        {
            StopCoroutine(_battleReportsCoroutine);
            _battleReportsCoroutine = null;
        }

        float panelWidth = ((RectTransform)_battleReportsPrefab.transform).sizeDelta.x;

        Action action;
        float toValue;
        if (!IsBattleReportsPanelOpen())
        {
            toValue = 0.0f;

            // Opening builds a fresh panel inside the container, marks new reports as viewed,
            // refreshes the counter and clears map selection.
            _battleReportsPanel = _battleReportsPrefab.InstantiateInParent<BattleReportsPanel>(_battleReportsContainer, true);
            _battleReportsPanel.Init(_guiManager, _logic, _dataCenter, gameObject, CloseBattleReports);

            if (_dataCenter.BattleReportsManager.NewBattleReportsCount() > 0)
            {
                _dataCenter.BattleReportsManager.MarkReportsAsViewed();
            }

            UpdateNewBattleReportsCount();
            MapItemBase.ClearSelection();
            action = () => { _battleReportsCoroutine = null; };
            if(OnInfoPanelOpen != null)
                OnInfoPanelOpen();
        }
        else
        {
            // Closing slides the container left by the prefab width. The panel is destroyed and
            // its field cleared only when the slide finishes.
            toValue = -panelWidth;
            _battleReportsPanel.Unselect();
            action = () =>
            {
                _battleReportsCoroutine = null;
                Destroy(_battleReportsPanel.gameObject);
                _battleReportsPanel = null;
            };
        }

        // At the Fastest quality level there is no animation. The container jumps to the target
        // position and the finish action runs immediately.
        if (QualitySettings.GetQualityLevel() != (int)QualityLevel.Fastest)
        {
            _battleReportsCoroutine = AnimatePanel(_battleReportsContainer, toValue, 0.3f, action);
            StartCoroutine(_battleReportsCoroutine);
        }
        else
        {
            Vector2 targetPosition = _battleReportsContainer.anchoredPosition;
            targetPosition.x = toValue;
            _battleReportsContainer.anchoredPosition = targetPosition;
            action();
        }
    }

    public bool IsBattleReportsPanelOpen()
    {
        return _battleReportsPanel != null;
    }

    public void CloseBattleReports()
    {
        if (IsBattleReportsPanelOpen()) OnBattleReportsButton();
    }



    /// <summary>
    /// Each frame lerps from the current position toward the target with t = elapsed/animationTime.
    /// The start point moves every frame, so motion slows near the end. It then snaps exactly to
    /// the target and calls onFinish.
    /// </summary>
    private IEnumerator AnimatePanel(RectTransform panel, float toXValue, float animationTime, Action onFinish)
    {
        Vector2 targetPosition = panel.anchoredPosition;
        targetPosition.x = toXValue;

        var timePass = 0.0f;
        while (timePass <= animationTime)
        {
            timePass += Time.deltaTime;
            panel.anchoredPosition = Vector3.Lerp(panel.anchoredPosition, targetPosition, timePass / animationTime);
            yield return null;
        }

        panel.anchoredPosition = targetPosition;
        onFinish();
    }
    
    public bool HasBattleReports()
    {
        // Counts all stored reports, viewed or not.
        return _logic.Data.self.battleReports.Count > 0;
    }

    public void UpdateNewBattleReportsCount()
    {
        int unviewedCount = _dataCenter.BattleReportsManager.NewBattleReportsCount();
        _battleReportsCounter.SetValue(unviewedCount);
    }

    private IEnumerator _tasksCoroutine;
    public void OnTasksButtonClick()
    {
        if (_tasksCoroutine != null)
        {
            StopCoroutine(_tasksCoroutine);
            _tasksCoroutine = null;
        }

        float toValue;
        // Open state is read from the container position. Open means it is shifted left by its
        // width, and closing returns x to 0.
        if (IsTasksPanelOpen())
        {
            toValue = 0.0f;

            _taskList.OnClose();
        }
        else
        {
            _taskList.OnOpen();
            toValue = -_tasksContainer.sizeDelta.x;
            MapItemBase.ClearSelection();
            if(OnInfoPanelOpen != null)
                OnInfoPanelOpen();
        }

        if (QualitySettings.GetQualityLevel() != (int)QualityLevel.Fastest)
        {
            _tasksCoroutine = AnimatePanel(_tasksContainer, toValue, 0.3f, () => { _tasksCoroutine = null; });
            StartCoroutine(_tasksCoroutine);
        }
        else
        {
            Vector2 targetPosition = _tasksContainer.anchoredPosition;
            targetPosition.x = toValue;
            _tasksContainer.anchoredPosition = targetPosition;
        }
    }

    public bool IsTasksPanelOpen()
    {
        // Any horizontal offset above 0.01 counts as open, which includes a panel partway through
        // sliding.
        return Math.Abs(_tasksContainer.anchoredPosition.x) > 0.01;
    }

    public void CloseTasks()
    {
        if (IsTasksPanelOpen()) OnTasksButtonClick();
    }

    public bool IsInfoPanelsOpen()
    {
        return IsBattleReportsPanelOpen() || IsTasksPanelOpen();
    }

    public void CloseInfoPanels()
    {
        // Each close call checks its own panel first, so panels that are already closed are left
        // alone.
        CloseBattleReports();
        CloseTasks();
    }

    private void OnGuiStackChanged(GuiControllerBase controller, bool added)
    {
        // Only additions to the GUI stack close the panels. Removals are ignored.
        if (added) CloseInfoPanels();
    }

    private void OnTutorialDialogShow()
    {
        CloseInfoPanels();
    }

    public void ShowBuilders(bool show)
    {
        _builders.gameObject.SetActive(show);
        UpdateBuildersButton();
    }

    public void HideInfoPanelsButtons()
    {
        // Panels are closed before their containers are hidden, so no panel is left open while
        // hidden.
        CloseInfoPanels();
        _battleReportsContainer.gameObject.SetActive(false);
        _tasksContainer.gameObject.SetActive(false);
    }

    public void ShowInfoPanelsButtons()
    {
        _battleReportsContainer.gameObject.SetActive(true);
        _tasksContainer.gameObject.SetActive(true);
    }

    public void SetDisableBadges(bool value)
    {
        // Requires MarketManager from Init. The local screen's market counter is refreshed only
        // when that screen exists.
        MarketManager.SetDisableBadges(value);

        var screenLocal = _guiManager.TryGet<ScreenLocal>();
        if (screenLocal != null) screenLocal.UpdateMarketCounter();
    }
}
}
