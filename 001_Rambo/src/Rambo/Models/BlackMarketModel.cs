/*
 * Builds the model for a black market map item and tells listeners when its status may have
 * changed. The constructor subscribes to the player's reputation events and black market state
 * events. Each new state disposes the old timer and schedules a tick on the map scheduler at the
 * state's auto-refresh time. Every such event, the timer tick and any level change end in
 * CheckStatusChanged, which raises StatusUpdated. The details overrides add one reputation-limit
 * row per reputation type. Dispose releases the timer and detaches the same handlers.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Social;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using Rambo.Gui;
using UnityEngine;
using Elravan.SharedLogic;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Models
{
	public class BlackMarketModel : MapItemModel<BlackMarketDef, BlackMarketLevelDef>
    {
        private ITickEvent _tickEvent;
        
        public event Action StatusUpdated;
        
        public BlackMarketModel(MapItem item, BlackMarketDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            // When reputation is null at construction, no per-item handler is attached, and only
            // whole-dictionary changes reach OnReputationChanged.
            _sharedLogic.Data.self.reputationChanged += OnReputationChanged;
            if (_sharedLogic.Data.self.reputation != null)
            {
                _sharedLogic.Data.self.reputation.ItemChanged += OnReputationItemChanged;
            }
            _sharedLogic.Data.self.blackMarketStateChanged += OnBlackMarketStateChanged;
            if (_sharedLogic.Data.self.blackMarketState != null)
            {
                // Applies the state that already exists so its refresh tick gets scheduled now,
                // rather than waiting for the next state change.
                OnBlackMarketStateChanged(_sharedLogic.Data.self.blackMarketState);
            }
        }
        
        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

            // Adds one row per reputation type in the current level's limits. The tooltip key is
            // the type name with "_points" appended.
            foreach (var reputationType in LevelDef.reputationLimits.Keys)
            {
                var reputation = LevelDef.reputationLimits[reputationType];
                var reputationTip = reputationType + "_points";
                list.Add(new ItemDetailsEntry(Locale.TryGet("reputation_limit"), reputationType, reputation.ToString(), reputationTip));
            }
        }
        
        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);
            // Below max level, rows follow the next level's keys. At max level (nextLevelDef is
            // null), they fall back to the current limits, and no level increase is computed.
            var reputationLimits = nextLevelDef == null ? LevelDef.reputationLimits : ((BlackMarketLevelDef)nextLevelDef).reputationLimits;
            Func<float, string> formatFunc = f => Formatter.SplitNumber((long)f);
            foreach (var reputationType in reputationLimits.Keys)
            {
                // A type that only appears at the next level counts from 0, so its whole limit
                // shows as the increase.
                var oldReputation = LevelDef.reputationLimits.ContainsKey(reputationType) ? LevelDef.reputationLimits[reputationType]: 0;
                var perkId = 0;
                InfoDetailsIncreaseData increase = null;
                if (nextLevelDef != null)
                {
                    // Example: current limit 500 and next limit 800 give a diff of 300, shown
                    // through Formatter.SplitNumber. A diff of zero or less shows no increase.
                    int diff = reputationLimits[reputationType] - oldReputation;
                    if (diff > 0)
                    {
                        increase = formatFunc(diff);
                    }
                } else
                {
                    var perkValue = GetPerkValue(reputationType);
                    if (perkValue > 0)
                    {
                        // The perk bonus is the current limit times the perk value, rounded. For
                        // example, 1000 × 0.15 = 150.
                        perkId = Mathf.RoundToInt(oldReputation * perkValue);
                        increase = new SkillIncreaseData(formatFunc(perkId), perkId, new List<KeyValuePair<string, float>>(), formatFunc);
                    }
                }

                list.Add(new ItemDetailsEntry(Locale.TryGet("reputation_limit"), reputationType, formatFunc(oldReputation), "tooltip_reputation_points", increase));
            }
        }

        private float GetPerkValue(string reputationType)
        {
            return 0f;
        }

        private void OnBlackMarketStateChanged(BlackMarketState state)
        {
            // Only one refresh timer stays pending per model, so the previous one is disposed
            // before another is scheduled.
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
            }
            
            // The tick fires at autoRefreshTime and only raises StatusUpdated. The state itself is
            // not changed here.
            _tickEvent = _sharedLogic.MapTicks.AddAt(state.autoRefreshTime, CheckStatusChanged);
            CheckStatusChanged();
        }

        private void OnReputationChanged(Dictionary<string, int> reputation)
        {
            CheckStatusChanged();
        }

        private void OnReputationItemChanged(string type, int? value)
        {
            CheckStatusChanged();
        }
        
        protected override void OnLevelChanged(int level)
        {
            base.OnLevelChanged(level);
            CheckStatusChanged();
        }

        private void CheckStatusChanged()
        {
            // The null check covers the case where nothing is subscribed yet.
            if (StatusUpdated != null)
            {
                StatusUpdated();
            }
        }
        
        /// <summary>
        /// Disposes the pending refresh tick and detaches every handler the constructor attached,
        /// then lets the base class clean up.
        /// </summary>
        public override void Dispose()
        {
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }
            
            if (_sharedLogic.Data.self.reputation != null)
            {
                _sharedLogic.Data.self.reputation.ItemChanged -= OnReputationItemChanged;
            }
            _sharedLogic.Data.self.reputationChanged -= OnReputationChanged;
            _sharedLogic.Data.self.blackMarketStateChanged -= OnBlackMarketStateChanged;
            base.Dispose();
        }
        
        /// <summary>
        /// True when there is no state, or when its auto-refresh time is strictly earlier than now.
        /// For example, refresh time 1000 at time 1005 gives true, but at exactly 1000 it gives
        /// false.
        /// </summary>
        internal bool ShouldBeRefreshed
        {
            get { return _sharedLogic.Data.self.blackMarketState == null || _sharedLogic.Data.self.blackMarketState.autoRefreshTime < _sharedLogic.TimeProvider.GetTime(); }
		}
    }
}
