/*
 * Filters the player's battle reports into two groups: regular reports (player, npc, repair) and
 * clan war reports. Which group is used depends on whether the game state is the carrier or the
 * clan global map. Init hooks the shared report collection so that every added or changed report
 * raises ReportsCountChanged. A clan war end report is held back until OnInitializerDone marks the
 * game as loaded, and is then raised through WarEndReportReceived. Listing, unread counting and
 * marking as viewed all use the same state-dependent type list.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Utils;

namespace Rambo.Models
{
    public class BattleReportsManager
    {
        private readonly ISharedLogic _sharedLogic;

        protected List<string> _allowedBattleReportTypes = new List<string>()
        {
            "player",
            "npc",
            "repair"
        };

        protected List<string> _allowedClanWarBattleReportTypes = new List<string>()
        {
            "clanWarBegin",
            "clanWarBattleCarrier",
            "clanWarBattleBase",
            "clanWarEnd"
        };

        private bool _isGameLoaded;
        private Action _onInitializerDone;

        public event Action<BattleReport> WarEndReportReceived;
        public event Action ReportsCountChanged;

        public BattleReportsManager(ISharedLogic sharedLogic)
        {
            _sharedLogic = sharedLogic;
        }

        /// <summary>
        /// Subscribes only if the report collection already exists; otherwise no change
        /// notifications are received.
        /// </summary>
        public void Init()
        {
            if (_sharedLogic.Data.self.battleReports != null)
            {
                _sharedLogic.Data.self.battleReports.ItemChanged += OnBattleReportsItemChanged;
            }
        }

        private void OnBattleReportsItemChanged(int index, BattleReport report)
        {
            // Doesn't call for battle reports deleting
            if (report != null)
            {
                if (ReportsCountChanged != null)
                {
                    ReportsCountChanged();
                }
            }

            // doesn't call for clanwar reports deleting
            if (report != null && report.type == "clanWarEnd")
            {
                if (!_isGameLoaded)
                {
                    // Only one pending report is kept; a later war end report arriving before load
                    // replaces the earlier one.
                    _onInitializerDone = () =>
                    {
                        OnWarEndReportReceived(report);
                    };
                }
                else
                {
                    OnWarEndReportReceived(report);
                }
            }
        }

        private void OnWarEndReportReceived(BattleReport report)
        {
            if (WarEndReportReceived != null)
            {
                WarEndReportReceived(report);
            }
        }

        /// <summary>
        /// Must be called once loading ends, so that a war end report that arrived during loading
        /// is delivered. The pending action is cleared afterwards so it runs at most once.
        /// </summary>
        public void OnInitializerDone()
        {
            _isGameLoaded = true;

            if (_onInitializerDone != null)
            {
                _onInitializerDone();
            }
            _onInitializerDone = null;
        }

        public List<BattleReport> GetBattleReports()
        {
            List<string> allowedTypes;
            if (GameStateManager.GameState.IsCarrier || GameStateManager.GameState.IsClanGlobalMap)
            {
                allowedTypes = _allowedClanWarBattleReportTypes;
            }
            else
            {
                allowedTypes = _allowedBattleReportTypes;
            }

            return GetBattleReports(allowedTypes);
        }
        /// <summary>
        /// Ignores the game state and always uses the clan war types.
        /// </summary>
        public List<BattleReport> GetClanBattleReports()
        {
            return GetBattleReports(_allowedClanWarBattleReportTypes);
        }

        private List<BattleReport> GetBattleReports(List<string> allowedTypes)
        {
            List<BattleReport> res = new List<BattleReport>();

            foreach (BattleReport report in _sharedLogic.Data.self.battleReports.Values)
            {
                if (allowedTypes.Contains(report.type))
                {
                    res.Add(report);
                }
            }

            // order by time desc
            res.Sort((BattleReport a, BattleReport b) => { return (int)(b.time - a.time); });

            return res;
        }

        /// <summary>
        /// Returns 0 when the report collection is missing. Otherwise it counts unviewed reports
        /// whose type is allowed in the current state.
        /// </summary>
        public int NewBattleReportsCount()
        {
            int res = 0;
            if (_sharedLogic.Data.self.battleReports != null)
            {
                List<string> allowedTypes;
                if (GameStateManager.GameState.IsCarrier || GameStateManager.GameState.IsClanGlobalMap)
                {
                    allowedTypes = _allowedClanWarBattleReportTypes;
                }
                else
                {
                    allowedTypes = _allowedBattleReportTypes;
                }

                foreach (BattleReport report in _sharedLogic.Data.self.battleReports.Values)
                {
                    if (allowedTypes.Contains(report.type) && !report.viewed)
                    {
                        res++;
                    }
                }
            }

            return res;
        }

        public void MarkReportsAsViewed()
        {
            List<string> allowedTypes;
            if (GameStateManager.GameState.IsCarrier || GameStateManager.GameState.IsClanGlobalMap)
            {
                allowedTypes = _allowedClanWarBattleReportTypes;
            }
            else
            {
                allowedTypes = _allowedBattleReportTypes;
            }
            // Only the current state's report types are marked, so regular and clan war reports
            // are marked viewed separately.
            _sharedLogic.Commands.MarkReportsAsViewed(allowedTypes.ToArray());
        }

        public void RemoveAllClanBattleReports()
        {
            //This is to delete all clanBattleReports
            _sharedLogic.Commands.RemoveBattleReports(_allowedClanWarBattleReportTypes.ToArray());
        }
    }
}
