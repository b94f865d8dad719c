/*
 * Builds a panel of free-chest items: the regular chest, shown as claimable or with a timer, plus
 * up to two upcoming unique chests. The panel is shown only when something can be claimed. The
 * public Init stores references, subscribes to the regular and unique change events and rebuilds.
 * Each event and any scheduled global tick call the private Init again, which destroys every
 * previous item and recreates the set from current data. The panel's visibility also toggles chat
 * on the local screen, and an active tutorial keeps the panel hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class FreeChestPanel : MonoBehaviour, IDisposable
    {
        [SerializeField] private FreeChestPanelItem _chestItemPrefab;

        /// <summary>
        /// Items created by CreateItem since the last rebuild; DestroyChestItems destroys them and
        /// clears the list.
        /// </summary>
        private readonly List<FreeChestPanelItem> _chestItems = new List<FreeChestPanelItem>();
        
        private ISharedLogic _logic;
        private DataCenter _dataCenter;
        private GuiManager _guiManager;
        /// <summary>
        /// Pending tick that rebuilds the panel later; it is cancelled and possibly replaced on
        /// each rebuild.
        /// </summary>
        private ITickEvent _nextChestTick;

        public void Init(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;
            // Removing the handler before adding it keeps one subscription when Init is called
            // repeatedly.
            _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            _logic.Data.self.freeChest.regularChanged += OnFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged += OnUniqueFreeChestChanged;

            Init();
        }

        public void Dispose()
        {
            if (_logic != null)
            {
                _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
                _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            }
            
            DisposeTick();
        }

        /// <summary>
        /// Cancels the pending tick if there is one and clears the field, so a second call does
        /// nothing.
        /// </summary>
        private void DisposeTick()
        {
            if (_nextChestTick != null)
                _nextChestTick.Dispose();
            
            _nextChestTick = null;
        }
        
        private void OnFreeChestChanged(FreeChestData_regular _)
        {
            Init();
        }

        private void OnUniqueFreeChestChanged(FreeChestData_unique _)
        {
            Init();
        }

        private void Init()
        {
            // Rebuilds only while the panel object itself is active; an event that arrives while
            // it is hidden leaves the panel unchanged.
            if (!gameObject.activeSelf)
                return;
            
            // The old tick and items are cleared first, so each rebuild starts empty and schedules
            // at most one tick.
            DisposeTick();
            DestroyChestItems();

            var isAvailable = false;
            
            var gResTime = _logic.TimeProvider.GetTime();
            // When this query is false nothing is built, isAvailable stays false and the panel is
            // hidden.
            var session = _logic.Queries.IsFreeChestAvailable(gResTime);

            if (session)
            {
                var chestId = _logic.Queries.GetFreeChestId();
                var nextChestTime = (long)_logic.Queries.GetFreeChestTime();
                // Once the due time is reached (inclusive), a claimable regular item comes first,
                // then a timer item for what follows it.
                if (gResTime >= nextChestTime)
                {
                    isAvailable = true;
                    CreateItem().InitClaimableRegular(_logic, _guiManager, _dataCenter, chestId);
                
                    var idx = _logic.Data.self.freeChest == null || _logic.Data.self.freeChest.regular == null ? 0 : _logic.Data.self.freeChest.regular.idx;
                    var reward = _logic.Queries.GetRegularChestReward(idx);
                    var claimCount = _logic.Data.self.freeChest == null || _logic.Data.self.freeChest.regular == null ? 0 : _logic.Data.self.freeChest.regular.claimCount ?? 0;
                    // A daily multiclaim is still open while claimCount is below the daily count;
                    // e.g. count 3 and claimCount 1 give true.
                    var hasMulticlaim = reward.timeoutType.daily != null && reward.timeoutType.daily.count > claimCount;
                    // At least two daily claims remain (count 3, claimCount 1: 3 > 2), so the
                    // timer shows the same chest again after the daily timeout.
                    if (reward.timeoutType.daily !=  null && reward.timeoutType.daily.count > claimCount + 1)
                    {
                        var timeout = (long)reward.timeoutType.daily.timeout;
                        if (hasMulticlaim)
                            CreateItem().InitTimer(_logic, timeout, false, reward.chest, claimCount, reward.timeoutType.daily.count);
                        else
                            CreateItem().InitTimer(_logic, timeout, false, reward.chest);
                    }
                    else
                    {
                        // On the last daily claim, or with no daily limit, the timer refers to the
                        // following reward, taken from reward.next or else from the next index.
                        var nextReward = reward.next == null
                            ? _logic.Queries.GetRegularChestReward(idx + 1)
                            : _logic.Queries.GetRegularChestReward(reward.next.Value);
                        
                        // A fixed timeout on the next reward is shown as a timer, and no rebuild
                        // tick is scheduled for it.
                        if (nextReward.timeoutType.timeout != null)
                        {
                            var timeout = (long)nextReward.timeoutType.timeout.Value;
                            
                            // hasMulticlaim is true only when reward.timeoutType.daily is
                            // non-null, so its count can be read here.
                            if (hasMulticlaim)
                                CreateItem().InitTimer(_logic, timeout, false, nextReward.chest, claimCount, reward.timeoutType.daily.count);
                            else
                                CreateItem().InitTimer(_logic, timeout, false, nextReward.chest);
                        }
                        else
                        {
                            // Without a fixed timeout, the next chest waits for the next global
                            // update, and a rebuild is scheduled at that absolute time.
                            var nextTime = (long)_logic.Queries.GetNextGlobalUpdateTime(gResTime);
                            var timeout = nextTime - gResTime;
                            
                            if (hasMulticlaim)
                                CreateItem().InitTimer(_logic, timeout, true, nextReward.chest, claimCount, reward.timeoutType.daily.count);
                            else
                                CreateItem().InitTimer(_logic, timeout, true, nextReward.chest);
                            _nextChestTick = _logic.GlobalTicks.AddAt(nextTime, Init);
                        }
                    }
                }
                else
                {
                    // The regular chest is not yet due, so a countdown to it is shown and the
                    // rebuild is scheduled relative to now, after that remaining time.
                    var time = nextChestTime - gResTime;
                    CreateItem().InitTimer(_logic, time, true, chestId);
                    _nextChestTick = _logic.GlobalTicks.AddIn(time, Init);
                }

                var currentDailySessionId = _logic.Data.self.dailySession ?? 0;
                // The claimed unique ids are copied; with no unique data, none count as claimed.
                var claimed = _logic.Data.self.freeChest == null || _logic.Data.self.freeChest.unique == null
                    ? new List<int>()
                    : new List<int>(_logic.Data.self.freeChest.unique.claimed);
                var list = new List<KeyValuePair<int, UniqueFreeChestsDef>>(_logic.Defs.freeChestSettings.unique);
                // Sorted by dailySession ascending; only the first two entries are examined and
                // claimed ones among them are skipped, so zero to two unique items result.
                list.Sort((kvp1, kvp2) => kvp1.Value.dailySession.CompareTo(kvp2.Value.dailySession));

                var listSize = Mathf.Min(2, list.Count);
                for (var i = 0; i < listSize; ++i)
                {
                    var kvp = list[i];
                    var chestId1 = kvp.Key;
                    var uniqueDef = list[i].Value;
                    
                    if (claimed.Contains(chestId1))
                        continue;
                    
                    // A reached session makes the chest claimable; otherwise the item shows how
                    // many sessions remain, e.g. a def at session 5 with current session 3 gives
                    // 2.
                    if (currentDailySessionId >= uniqueDef.dailySession)
                    {
                        isAvailable = true;
                        CreateItem().InitClaimableUnique(_logic, _guiManager, _dataCenter, uniqueDef.chest, chestId1);
                    }
                    else
                    {
                        CreateItem().InitReturnIn(_logic, uniqueDef.dailySession - currentDailySessionId, uniqueDef.chest);
                    }
                }
            }

            // An active tutorial hides the panel even when chests are claimable.
            if (_dataCenter.Tutorial.IsTutorActive)
                isAvailable = false;
            
            // The panel is shown only when a regular or unique chest is claimable, and chat on the
            // local screen is enabled exactly when the panel is hidden.
            gameObject.SetActive(isAvailable);
            
            var screenLocal = _guiManager.TryGet<ScreenLocal>();
            if (screenLocal != null)
                screenLocal.SetChatEnabled(!isAvailable);
        }

        private void DestroyChestItems()
        {
            foreach (var chestItem in _chestItems)
            {
                // Entries whose objects were already destroyed compare equal to null in Unity and
                // are skipped.
                if (chestItem == null)
                    continue;
                
                Destroy(chestItem.gameObject);
            }
            
            _chestItems.Clear();
        }

        private FreeChestPanelItem CreateItem()
        {
            // Each item is created under this panel's transform and tracked so the next rebuild
            // can destroy it.
            var item = _chestItemPrefab.gameObject.InstantiateInParent<FreeChestPanelItem>(gameObject.transform, false);
            _chestItems.Add(item);
            return item;
        }
    }
}
