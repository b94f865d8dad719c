/*
 * Drives one free-chest widget that shows either a ready chest or a live countdown to the next
 * regular chest. The public Init stores the shared logic, subscribes to the free-chest data events
 * and renders. Each event, and a global tick scheduled for the due time, re-runs the private Init.
 * That method picks the state in InitItem, refreshes the task list count and rebinds the tooltip.
 * An unclaimed unique chest whose daily session has been reached takes priority over the regular
 * chest, and Update rewrites the countdown text every frame from _nextChestTime.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Utils;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class FreeChestMediator : MonoBehaviour, IDisposable
    {
        [SerializeField] private Image _title;
        [SerializeField] private Text _titleText;
        [SerializeField] private Image _content;
        
        [SerializeField] private GameObject _countdownContainer;
        [SerializeField] private Text _countdownText;
        [SerializeField] private Image _countdownChestImage;

        [SerializeField] private GameObject _readyContainer;
        [SerializeField] private Image _readyChestImage;
        [SerializeField] private Sprite _readyTitleSprite;
        [SerializeField] private Sprite _readyContentSprite;

        [SerializeField] private FreeChestTooltip _tooltip;
        [SerializeField] private Toggle _toggle;

        [SerializeField] private Material _rewardGlowMaterial;
        
        /// <summary>
        /// Sprites the title and content images had at Awake; InitCountdown puts them back after
        /// InitReady has swapped in the ready sprites.
        /// </summary>
        private Sprite _originalTitleSprite;
        private Sprite _originalContentSprite;
        
        private ISharedLogic _logic;
        private GuiManager _guiManager;
        private TaskListMediator _taskList;

        /// <summary>
        /// Pending global tick that re-runs Init when the countdown expires; it is non-null only
        /// while the countdown state is shown, which is what GetCount reports.
        /// </summary>
        private ITickEvent _freeChestTick;
        /// <summary>
        /// Due time of the regular chest, set by InitCountdown and read every frame by Update; it
        /// stays null until a countdown has been shown.
        /// </summary>
        private long? _nextChestTime;
        private string _countdownString;
        /// <summary>
        /// Set by InitItem when a unique chest is ready; GetChest uses it to pick the market source
        /// key.
        /// </summary>
        private bool _unique;
        
        private void Awake()
        {
            _originalTitleSprite = _title.sprite;
            _originalContentSprite = _content.sprite;
        }

        private void Update()
        {
            // Before the first countdown there is nothing to count down to, so the text is left as
            // it is.
            if (!_nextChestTime.HasValue)
                return;
            
            // Remaining time is the due time minus the current provider time, and it goes negative
            // once the due time has passed.
            var time = _nextChestTime.Value - _logic.TimeProvider.GetTime();
            // The locale lookup can yield null, and in that case the text is not formatted at all.
            if (_countdownString != null)
                _countdownText.text = string.Format(_countdownString, Converter.MsToFormatedString(time, false, false));
        }

        public void Init(ISharedLogic logic, GuiManager guiManager, TaskListMediator taskList)
        {
            _logic = logic;
            _guiManager = guiManager;
            _taskList = taskList;
            _countdownString = Locale.TryGet("free_chest_countdown");
            
            // Regular chest data can be absent here; its timeChanged is then hooked later by
            // OnFreeChestChanged once regular data is set.
            if (_logic.Data.self.freeChest.regular != null)
            {
                // Removing the handler before adding it keeps a single subscription when Init is
                // called more than once.
                _logic.Data.self.freeChest.regular.timeChanged -= OnFreeChestTimeChanged;
                _logic.Data.self.freeChest.regular.timeChanged += OnFreeChestTimeChanged;
            }
            
            _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            _logic.Data.self.freeChest.regularChanged += OnFreeChestChanged;
            
            _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged += OnUniqueFreeChestChanged;
            
            Init();
        }

        public void OnOpen()
        {
            _countdownText.enabled = true;
        }

        public void OnClose()
        {
            _countdownText.enabled = false;
        }

        private void OnFreeChestTimeChanged(double _)
        {
            Init();
        }

        /// <summary>
        /// When the regular chest object is replaced, its timeChanged event is hooked so that time
        /// changes on the new object also refresh the widget.
        /// </summary>
        private void OnFreeChestChanged(FreeChestData_regular regular)
        {
            if (regular != null)
            {
                _logic.Data.self.freeChest.regular.timeChanged -= OnFreeChestTimeChanged;
                _logic.Data.self.freeChest.regular.timeChanged += OnFreeChestTimeChanged;
            }
            
            Init();
        }

        private void OnUniqueFreeChestChanged(FreeChestData_unique _)
        {
            Init();
        }

        /// <summary>
        /// Shared refresh path for Init, every data event and the expiry tick: it redraws the chest
        /// state, then updates the task list count and rebinds the tooltip.
        /// </summary>
        private void Init()
        {
            InitItem();
            
            _taskList.UpdateCount();
            _tooltip.Init(_logic, transform);
            // Resets the toggle to off on every refresh.
            _toggle.isOn = false;
        }

        private void InitItem()
        {
            _titleText.text = Locale.TryGet("free_chest_title");
            // Cleared first so that a previous unique state does not carry over into a regular
            // one.
            _unique = false;

            var l_gResTime = _logic.TimeProvider.GetTime();
            // A missing daily session counts as session 0, so only unique chests with dailySession
            // 0 or lower can be ready.
            var l_iCurSessionID = _logic.Data.self.dailySession ?? 0;

            // With no unique data, nothing counts as claimed.
            List<int> l_Claimed = _logic.Data.self.freeChest?.unique == null
                ? new List<int>()
                : new List<int>(_logic.Data.self.freeChest.unique.claimed);

            // Sorted by dailySession ascending so the earliest unclaimed reached chest wins; e.g.
            // with defs at sessions 1 and 3, the first claimed and the current session 4, the
            // session-3 chest is shown.
            var l_AllUniqueChests = new List<KeyValuePair<int, UniqueFreeChestsDef>>(_logic.Defs.freeChestSettings.unique);
            l_AllUniqueChests.Sort((kvp1, kvp2) => kvp1.Value.dailySession.CompareTo(kvp2.Value.dailySession));

            for (var l_iUniqueChestID = 0; l_iUniqueChestID < l_AllUniqueChests.Count; ++l_iUniqueChestID)
            {
                var l_KeyValPair = l_AllUniqueChests[l_iUniqueChestID];
                var l_sChestID = l_KeyValPair.Key;
                var l_UniqueChestDef = l_AllUniqueChests[l_iUniqueChestID].Value;

                if (l_Claimed.Contains(l_sChestID))
                    continue;

                // The first unclaimed chest whose session has been reached is shown as ready, and
                // the regular chest is skipped entirely.
                if (l_iCurSessionID >= l_UniqueChestDef.dailySession)
                {
                    _unique = true;
                    InitReady(l_UniqueChestDef.chest);
                    return;
                }
            }

            // With no regular data, the reward index and the claim count both default to 0.
            var l_iChestIdx = _logic.Data.self.freeChest?.regular == null ? 0 : _logic.Data.self.freeChest.regular.idx;
            var l_claimCount = _logic.Data.self.freeChest?.regular == null ? 0 : _logic.Data.self.freeChest.regular.claimCount ?? 0;
            var l_ChestData = _logic.Queries.GetRegularChestReward(l_iChestIdx);
            // For chests claimable several times a day, the title receives the claim count and the
            // daily count as format arguments, e.g. 1 and 3.
            if (l_ChestData.timeoutType.daily != null && l_ChestData.timeoutType.daily.count > 1)
                _titleText.text = Locale.TryGet("free_chest_title_counter", l_claimCount, l_ChestData.timeoutType.daily.count);
            
            var chestId = _logic.Queries.GetFreeChestId();
            var nextChestTime = (long)_logic.Queries.GetFreeChestTime();
            // The chest is ready only when the current time is strictly past the due time; at
            // equality the countdown state is used, with a tick at that same time.
            if (l_gResTime > nextChestTime)
            {
                InitReady(chestId);
            }
            else
            {
                InitCountdown(chestId, nextChestTime);
            }
        }

        private void InitReady(string chestId)
        {
            // Any earlier tick is cancelled so that at most one is pending.
            DisposeChestTick();
            _readyContainer.SetActive(true);
            _countdownContainer.SetActive(false);
            _title.sprite = _readyTitleSprite;
            _content.sprite = _readyContentSprite;
            // The glow material is applied only in the ready state; InitCountdown clears it again.
            _content.material = _rewardGlowMaterial;
            _readyChestImage.sprite = ResourceStorage.Instance.Get<Sprite>(_logic.Defs.chests[chestId].icon).Asset;
        }

        private void InitCountdown(string chestId, long nextChestTime)
        {
            DisposeChestTick();
            _readyContainer.SetActive(false);
            _countdownContainer.SetActive(true);
            _title.sprite = _originalTitleSprite;
            _content.sprite = _originalContentSprite;
            _content.material = null;
            _countdownChestImage.sprite = ResourceStorage.Instance.Get<Sprite>(_logic.Defs.chests[chestId].icon).Asset;
            // Schedules Init at the due time so the widget re-evaluates itself when the countdown
            // ends.
            _freeChestTick = _logic.GlobalTicks.AddAt(nextChestTime, Init);
            _nextChestTime = nextChestTime;
        }

        private void DisposeChestTick()
        {
            if (_freeChestTick == null)
                return;

            _freeChestTick.Dispose();
            _freeChestTick = null;
        }

        public void GetChest()
        {
            // Opens the premium market as a popup, with unique_free_chest as the source key when
            // InitItem selected a unique chest and free_chest otherwise.
            var market = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Popup, true);
            market.Init(MarketType.Premium, _unique ? $"unique_free_chest" : $"free_chest", false, true);
        }
        
        public void ToggleHandler(bool on)
        {
            if (on)
            {
                _tooltip.Show();
            }
            else
            {
                _tooltip.Hide();
            }
        }
        
        public int GetCount()
        {
            // Returns 1 when no countdown tick is pending, that is in the ready state or before
            // any Init, and 0 while counting down.
            return _freeChestTick == null ? 1 : 0;
        }
        
        public void Dispose()
        {
            // The tick is cancelled before the null check so that it is released even without
            // logic.
            DisposeChestTick();
            
            if (_logic == null)
                return;
            
            _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            // timeChanged was only subscribed on a non-null regular object, so it is detached only
            // in that case.
            if (_logic.Data.self.freeChest.regular != null)
                _logic.Data.self.freeChest.regular.timeChanged -= OnFreeChestTimeChanged;
        }
    }
}
