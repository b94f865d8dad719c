/*
 * Scans the battle's initial state and definitions to collect the distinct ids that later loading
 * tasks read: unit def ids, hero def ids, action def ids, unit types and the map's deploy
 * transport. Start walks the squads, then the separately listed heroes, then the keys of the
 * action map. It looks up each def to record its type, then publishes the lists through the
 * read-only properties and raises Complete before returning. The properties stay null until Start
 * has run, so tasks that read them must run after this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Initialization;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Finishes its work synchronously inside Start and holds no resources, so Stop has nothing to
    /// release.
    /// </summary>
    public class ExtractPreloadDataTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly IBattleDataProvider _battleDataProvider;

        //-----------LoadingTask-----------
        //ITask
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        
        //ITaskInfo
        public int Weight
        {
            get { return 0; }
        }

        public string ErrorMsg { get; private set; }
        public float Progress { get { return -1; } }
        public string LoadingText { get { return null; } }
        /// <summary>
        /// Fixed code reported with this task's failures.
        /// </summary>
        public string ErrorCode { get { return "ExPD"; } }
        //---------------------------------

        public ExtractPreloadDataTask(IBattleDataProvider battleDataProvider)
        {
            _battleDataProvider = battleDataProvider;
        }

        /// <summary>
        /// Holds exactly one entry, the deploy transport of the battle's map.
        /// </summary>
        public IEnumerable<string> Transports { get; private set; }
        public IEnumerable<string> UnitDefIds { get; private set; }
        public IEnumerable<string> HeroDefIds { get; private set; }
        public IEnumerable<string> ActionDefIds { get; private set; }
        public IEnumerable<string> BattleTypes { get; private set; }

        public void Start()
        {
            // Lists are kept unique by Contains checks rather than sets, so they keep first-seen
            // order.
            var squadDefs = new List<string>();
            var heroDefs = new List<string>();
            var battleTypes = new List<string>();

            for (int i = 0; i < _battleDataProvider.InitState.squads.length; ++i)
            {
                // Each squad entry is cast to SquadState; an entry of another type throws
                // InvalidCastException.
                var squad = (SquadState) _battleDataProvider.InitState.squads.__unsafe_get(i);

                // Squads with a null or empty def are skipped, and each distinct def is looked up
                // only once. For example, squad defs A, A, B give [A, B], with the types of A and
                // B recorded once each.
                if (!squadDefs.Contains(squad.def) && !string.IsNullOrEmpty(squad.def))
                {
                    squadDefs.Add(squad.def);
                    // Every non-empty squad def must resolve to a UnitDef in Defs.units, otherwise
                    // def is null and reading def.type throws.
                    var def = _battleDataProvider.Defs.units.get(squad.def) as UnitDef;
                    if (!battleTypes.Contains(def.type))
                    {
                        battleTypes.Add(def.type);
                    }
                }

                // The hero's type is looked up even when its def was already recorded; the
                // Contains check on battleTypes keeps the type list unique.
                if (squad.hero != null)
                {
                    if (!heroDefs.Contains(squad.hero.def))
                    {
                        heroDefs.Add(squad.hero.def);
                    }

                    var def = _battleDataProvider.Defs.heroes.get(squad.hero.def) as UnitDef;
                    if (!battleTypes.Contains(def.type))
                    {
                        battleTypes.Add(def.type);
                    }
                }
            }

            // Heroes listed in InitState.heroes get the same dedupe and type lookup, so a hero def
            // found both here and on a squad appears once in HeroDefIds.
            for (int i = 0; i < _battleDataProvider.InitState.heroes.length; ++i)
            {
                var heroDef = ((HeroState) _battleDataProvider.InitState.heroes[i]).def;
                if (!heroDefs.Contains(heroDef))
                {
                    heroDefs.Add(heroDef);
                }

                var def = _battleDataProvider.Defs.heroes.get(heroDef) as UnitDef;
                if (!battleTypes.Contains(def.type))
                {
                    battleTypes.Add(def.type);
                }
            }

            var actionDefs = new List<string>();
            // The keys are read only through the Haxe StringMap key iterator; if keys() returns
            // another iterator type, the cast gives null and no action ids are collected.
            var actionsKeyIterator = _battleDataProvider.InitState.actions.keys() as haxe.ds._StringMap.StringMapKeyIterator;
            if (actionsKeyIterator != null)
            {
                while (actionsKeyIterator.hasNext())
                {
                    var actionDefId = actionsKeyIterator.next();
                    if (!string.IsNullOrEmpty(actionDefId))
                    {
                        // Action ids come from map keys, so each is distinct. An action that names
                        // a unit also adds that unit def to UnitDefIds.
                        actionDefs.Add(actionDefId);
                        var actionDef = _battleDataProvider.Defs.actions.get(actionDefId) as ActionDef;
                        if (actionDef != null && !string.IsNullOrEmpty(actionDef.unit))
                        {
                            squadDefs.Add(actionDef.unit);    
                        }
                    }
                }
            }

            var mapDefId = _battleDataProvider.InitState.mapId;
            var mapDef = _battleDataProvider.Defs.maps.get(mapDefId) as MapDef;
            // A missing map def throws out of Start instead of raising Error, and Complete is not
            // called.
            if (mapDef == null)
            {
                throw new Exception("Отсутствует деф локации " + mapDefId);
            }

            Transports = new List<string>() { mapDef.deployTransport };
            // Squad and hero def ids reach callers through the IEnumerable properties.
            UnitDefIds = squadDefs;
            HeroDefIds = heroDefs;
            ActionDefIds = actionDefs;
            BattleTypes = battleTypes;

            // Complete is raised from inside Start, so listeners run before Start returns.
            if (Complete != null)
                Complete(this);
        }

        public void Stop()
        {
        }
    }
}
