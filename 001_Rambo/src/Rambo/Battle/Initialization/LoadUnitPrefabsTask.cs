using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Loads the prefabs of the units and heroes that ExtractPreloadDataTask found in the battle and
    /// collects the projectile types their attack visualizers fire.
    /// </summary>
    public class LoadUnitPrefabsTask : LoadPrefabsTask
    {
        private readonly IBattleDataProvider _battleDataProvider;
        private readonly ExtractPreloadDataTask _preloadDataTask;

        public override string ErrorCode { get { return "LUP"; } }

        public LoadUnitPrefabsTask(IBattleDataProvider battleDataProvider, ExtractPreloadDataTask preloadDataTask)
        {
            _battleDataProvider = battleDataProvider;
            _preloadDataTask = preloadDataTask;
        }

        /// <summary>
        /// Prefabs by unit or hero def id.
        /// </summary>
        public Dictionary<string, GameObject> UnitPrefabs { get { return Prefabs; } }

        public override void Start()
        {
            var prefabs = new Dictionary<string, string>();
            foreach (var defId in _preloadDataTask.UnitDefIds.Concat(_preloadDataTask.HeroDefIds).Distinct())
            {
                var def = (_battleDataProvider.Defs.units.get(defId) ?? _battleDataProvider.Defs.heroes.get(defId)) as UnitDef;
                if (def != null && !string.IsNullOrEmpty(def.prefab))
                {
                    prefabs[defId] = def.prefab;
                }
            }

            Load(prefabs);
        }
    }
}
