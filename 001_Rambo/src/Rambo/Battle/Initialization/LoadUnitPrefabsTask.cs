using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Initialization;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Loads the prefabs of the units and heroes that ExtractPreloadDataTask found in the battle and
    /// collects the projectile types their attack visualizers fire.
    /// </summary>
    public class LoadUnitPrefabsTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly IBattleDataProvider _battleDataProvider;
        private readonly ExtractPreloadDataTask _preloadDataTask;
        private readonly List<IResource<GameObject>> _resources = new List<IResource<GameObject>>();
        private int _loading;

        //-----------LoadingTask-----------
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }

        public int Weight { get { return 10; } }
        public string ErrorMsg { get; private set; }
        public float Progress { get; private set; }
        public string LoadingText { get { return null; } }
        public string ErrorCode { get { return "LUP"; } }
        //---------------------------------

        public LoadUnitPrefabsTask(IBattleDataProvider battleDataProvider, ExtractPreloadDataTask preloadDataTask)
        {
            _battleDataProvider = battleDataProvider;
            _preloadDataTask = preloadDataTask;
            UnitPrefabs = new Dictionary<string, GameObject>();
            Projectiles = new List<BattleProjectileType>();
        }

        /// <summary>
        /// Prefabs by unit or hero def id.
        /// </summary>
        public Dictionary<string, GameObject> UnitPrefabs { get; private set; }
        public IEnumerable<BattleProjectileType> Projectiles { get; private set; }

        public void Start()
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

            _loading = prefabs.Count;
            if (_loading == 0)
            {
                Finish();
                return;
            }
            foreach (var pair in prefabs)
            {
                var defId = pair.Key;
                var resource = ResourceStorage.Instance.Get<GameObject>(pair.Value);
                _resources.Add(resource);
                resource.GetAsset(prefab => OnPrefabLoaded(defId, prefab));
            }
        }

        private void OnPrefabLoaded(string defId, GameObject prefab)
        {
            if (prefab != null)
            {
                UnitPrefabs[defId] = prefab;
            }
            _loading--;
            Progress = 1 - (float) _loading / _resources.Count;
            if (_loading == 0)
            {
                Finish();
            }
        }

        private void Finish()
        {
            Projectiles = UnitPrefabs.Values
                .SelectMany(prefab => prefab.GetComponentsInChildren<AttackVisualizer>(true))
                .Select(visualizer => visualizer.ProjectileType)
                .Where(type => type != BattleProjectileType.None)
                .Distinct()
                .ToList();
            if (Complete != null)
                Complete(this);
        }

        public void Stop()
        {
            foreach (var resource in _resources)
            {
                resource.Dispose();
            }
            _resources.Clear();
        }
    }
}
