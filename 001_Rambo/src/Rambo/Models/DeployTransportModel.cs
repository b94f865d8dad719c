/*
 * Map-item model for an off-map deploy transport that follows the player's clan war membership. It
 * waits for the clan to be present, then hooks into the war, its stage changes and this member's
 * per-stage attacks-left map. Each war or stage change rebuilds the deploy cooldown strategy and
 * raises WarChanged. A changed attack count for the current stage raises TransportsCountChanged.
 */
using System;
using Rambo.SharedLogic;
using Elravan.Common;
using rambo.battle;
using rambo.battle.skills;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Rambo.Utils;

namespace Rambo.Models
{
    public class DeployTransportModel: MapItemModel<DeployTransportDef, DeployTransportLevelDef>
    {
        public event Action WarChanged;
        public event Action<int> TransportsCountChanged;

        public override bool IsBeyondMap
        {
            get { return true; }
        }

        /// <summary>
        /// Needs a clan that has a map and a war listing the player's user id among its members.
        /// </summary>
        public bool Available
        {
            get
            {
                var clan = _sharedLogic.Clan;
                return clan != null && clan.map != null && clan.war != null && clan.war.members.ContainsKey(_sharedLogic.Data.self.userId);
            }
        }

        /// <summary>
        /// Attack count for the war's current stage; it is 0 when the clan, war, membership or
        /// attacks map is missing.
        /// </summary>
        public int TransportsCount
        {
            get
            {
                ClanWarMember member;
                var clan = _sharedLogic.Clan;
                if (clan != null && clan.war != null && clan.war.members.TryGetValue(_sharedLogic.Data.self.userId, out member) && member.attacksLeft != null)
                {
                    return member.attacksLeft[clan.war.stage];
                }
                return 0;
            }
        }

        /// <summary>
        /// Last count sent through TransportsCountChanged, used to suppress repeat notifications.
        /// </summary>
        private int _transportCount;

        public DeployTransportModel( lanvetor.rambo.gameData.MapItem item, DeployTransportDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            // If the clan is not loaded yet, the model subscribes and waits; OnClanInited
            // unsubscribes itself once a non-null clan arrives, so this setup runs once.
            if (_sharedLogic.Clan == null)
            {
                _sharedLogic.ClanChanged += OnClanInited;
            }
            else
            {
                OnClanInited(_sharedLogic.Clan);
            }
        }

        void OnClanInited(ClanData clan)
        {
            if (clan == null)
            {
                return;
            }
            _sharedLogic.ClanChanged -= OnClanInited;
            ClanWarMember member;
            if (_sharedLogic.Clan.war != null && _sharedLogic.Clan.war.members.TryGetValue(_sharedLogic.Data.self.userId, out member) && member.attacksLeft != null)
            {
                member.attacksLeft.ItemChanged += OnAttacksLeft;
            }

            // With no war yet, only warChanged is watched. With a war, the cooldown is set up now
            // and both stage and war changes are watched.
            if (clan.war == null)
            {
                clan.warChanged += OnClanWarChanged;
            }
            else
            {
                InitDeployCooldownStrategy();
                clan.war.stageChanged += OnClanWarStateChanged;
                clan.warChanged += OnClanWarChanged;
            }
        }

        void InitDeployCooldownStrategy()
        {
            // Any previous strategy goes to DisposeTickingStateStrategy first. A new one is
            // created only in the scout stage, or in the first period when no transports remain,
            // using that stage's duration from defs.
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
            if (!Available)
            {
                return;
            }
            if (_sharedLogic.Clan.war.IsScout())
            {
                _tickingStateStrategy = new Models.MapItemTickStateStrategies.DeployCooldownStrategy((int)_sharedLogic.Defs.clan.war.stages["scout"].duration, _sharedLogic);
            }
            else if (_sharedLogic.Clan.war.IsFirstPeriod() && TransportsCount <= 0)
            {
                _tickingStateStrategy = new Models.MapItemTickStateStrategies.DeployCooldownStrategy((int)_sharedLogic.Defs.clan.war.stages["firstPeriod"].duration, _sharedLogic);
            }
        }

        void OnAttacksLeft(string state, int? attacksLeft)
        {
            // The count is stored and announced only for a non-null value that differs from the
            // last one, belongs to the war's current stage, and has a listener; with no listener,
            // _transportCount is not updated.
            if (attacksLeft != null && attacksLeft != _transportCount && TransportsCountChanged != null && state == _sharedLogic.Clan.war.stage)
            {
                _transportCount = attacksLeft.Value;
                TransportsCountChanged(_transportCount);
            }
        }

        void OnClanWarChanged(ClanWarData war)
        {
            if (war != null)
            {
                // A new war gets its stage handler here; the cooldown is set up for its current
                // stage below.
                war.stageChanged += OnClanWarStateChanged;
            }
            InitDeployCooldownStrategy();
            if (WarChanged != null)
            {
                WarChanged();
            }
        }

        void OnClanWarStateChanged(string stateId)
        {
            InitDeployCooldownStrategy();
            if (WarChanged != null)
            {
                WarChanged();
            }
        }
    }
}
