/*
 * Watches the player's buffs and ends each one when its expiry time arrives. Init must be called
 * once to start. For every buff in the player's buff dictionary, StartTracking either ends it at
 * once if it has already expired or schedules a global tick at its expiry time. Ending a buff
 * sends DeactivateBuff and TryStartTutorialShieldOff commands. Any change to the dictionary, whole
 * or per item, disposes all timers and rebuilds them. Per-item changes also raise OnBuffChanged
 * with the buff id and its type.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class BuffModel
    {
        public static class Type
        {
            /// <summary>
            /// Buff type string compared against the type field of buff definitions.
            /// </summary>
            public const string Shield = "shield";
        }

        private readonly ISharedLogic _logic;

        public event Action<string, string> OnBuffChanged;

        /// <summary>
        /// Holds one entry per buff whose expiry tick is still pending. Already-expired buffs never
        /// get an entry.
        /// </summary>
        private readonly List<TimerInfo> _timers = new List<TimerInfo>(); 

        private class TimerInfo
        {
            public ITickEvent tickEvent;
            public string buffId;
            public string buffType;
        }

        
        public BuffModel(ISharedLogic logic)
        {
            _logic = logic;
        }

        public void Init()
        {
            StartTracking();
            _logic.Data.self.buffsChanged += OnBuffsChanged;
            if (_logic.Data.self.buffs != null)
            {
                _logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
            }
        }

        private void OnBuffsChanged(elravan.clientapi.DispatchingDictionary<string, double, double?> dispatchingDictionary)
        {
            // Removing before adding keeps the handler attached exactly once to the replacement
            // dictionary.
            if (_logic.Data.self.buffs != null)
            {
                _logic.Data.self.buffs.ItemChanged -= BuffsOnItemChanged;
                _logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
            }
            Clean();
            StartTracking();
        }

        private void BuffsOnItemChanged(string s, double? d)
        {
            Clean();
            StartTracking();
            var def = _logic.Defs.buffs[s];
            if (OnBuffChanged != null)
            {
                // Raised after the timers are rebuilt, so a handler that queries remaining time
                // sees the updated timers.
                OnBuffChanged(s, def.type);
            }
        }

        private void StartTracking()
        {
            if (_logic.Data.self.buffs == null)
            {
                return;
            }
            // Detaching here means any item change raised while the loop runs does not re-enter
            // Clean and StartTracking. The handler is attached again at the end.
            _logic.Data.self.buffs.ItemChanged -= BuffsOnItemChanged;
            // Iterates a copy of the keys so the dictionary can change while the loop runs.
            List<string> buffIds = new List<string>(_logic.Data.self.buffs.Keys);
            foreach (string buffId in buffIds)
            {

                BuffDef def = _logic.Defs.buffs[buffId];
                double expireTime = _logic.Data.self.buffs[buffId];
                // Only times strictly in the past end the buff right away. A buff expiring exactly
                // now still gets a tick scheduled at the current time.
                if (expireTime < _logic.TimeProvider.GetTime())
                {
                	OnBuffTimeEnd(buffId, def.type);
                }
                else
                {
                    ITickEvent tickEvent = _logic.GlobalTicks.AddAt(expireTime, () =>
                    {
                    	OnBuffTimeEnd(buffId, def.type);
                    });

                    _timers.Add(new TimerInfo
                    {
                        tickEvent = tickEvent,
                        buffId = buffId,
                        buffType = def.type
                    });
                }
            }
            _logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
        }

        /// <summary>
        /// Disposes every pending tick so that stale timers from before a rebuild never fire.
        /// </summary>
        private void Clean()
        {
            foreach (TimerInfo info in _timers)
            {
                info.tickEvent.Dispose();
            }
            _timers.Clear();
        }
        
        private void OnBuffTimeEnd(string buffId, string buffType)
        {
        	_logic.Commands.DeactivateBuff(buffId);
        	_logic.Commands.TryStartTutorialShieldOff();
        }

        /// <summary>
        /// Uses the first timer whose type matches. For example, an expiry at 500 with the time now
        /// at 380 gives 120. Returns 0 when no timer of that type is pending, including for buffs
        /// already ended.
        /// </summary>
        public double GetTimerTimeLeftOfBuffType(string buffType)
        {
            foreach (TimerInfo info in _timers)
            {
                if (info.buffType == buffType)
                {
                    return info.tickEvent.ExpiresAt - _logic.TimeProvider.GetTime();
                }
            }
            return 0;
        }

        /// <summary>
        /// Answered by the shared queries at the current time, not from the local timers.
        /// </summary>
        public bool IsBuffOfTypeActive(string buffType)
        {
            return _logic.Queries.IsBuffOfTypeActive(buffType, _logic.TimeProvider.GetTime());
        }
    }
}
