/*
 * Loads a set of GameObject prefabs through ResourceStorage and counts down the loads still
 * outstanding. When none remain, it gathers the projectile types of every AttackVisualizer in the
 * loaded prefabs and then raises Complete. Subclasses call Load from Start with a map of keys to
 * prefab names and read the results through Prefabs. The counter _loading and the list _resources
 * are shared between Load and the load callbacks, and Stop disposes every resource handle taken so
 * far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Initialization;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Loads a battle's prefabs by name, keeps them by key, and collects the projectile types
    /// their attack visualizers fire. The tasks beneath say which prefabs a battle needs.
    /// </summary>
    public abstract class LoadPrefabsTask : ITask<ILoadingTask>, ILoadingTask
    {
        /// <summary>
        /// Every resource handle requested. It is kept so Stop can dispose them, and its count is
        /// the denominator of Progress.
        /// </summary>
        private readonly List<IResource<GameObject>> _resources = new List<IResource<GameObject>>();
        private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        /// <summary>
        /// Prefabs still awaited; Load sets it once and each load callback decrements it.
        /// </summary>
        private int _loading;

        //-----------LoadingTask-----------
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }

        public int Weight { get { return 10; } }
        public string ErrorMsg { get; private set; }
        public float Progress { get; private set; }
        public string LoadingText { get { return null; } }
        public abstract string ErrorCode { get; }
        //---------------------------------

        protected LoadPrefabsTask()
        {
            Projectiles = new List<BattleProjectileType>();
        }

        /// <summary>
        /// Stays empty until Finish replaces it with the distinct projectile types, so read it only
        /// after Complete.
        /// </summary>
        public IEnumerable<BattleProjectileType> Projectiles { get; private set; }

        protected Dictionary<string, GameObject> Prefabs { get { return _prefabs; } }

        public abstract void Start();

        /// <summary>
        /// Loads each prefab name and keeps the prefab under its key; completes when all have come.
        /// </summary>
        protected void Load(IDictionary<string, string> prefabNamesByKey)
        {
            // An empty map would never produce a callback, so Finish is called directly. Complete
            // still fires, with Projectiles empty.
            _loading = prefabNamesByKey.Count;
            if (_loading == 0)
            {
                Finish();
                return;
            }
            foreach (var pair in prefabNamesByKey)
            {
                // The key is captured by the callback, which may run later, so the prefab is
                // stored under the key it was requested for.
                var key = pair.Key;
                var resource = ResourceStorage.Instance.Get<GameObject>(pair.Value);
                _resources.Add(resource);
                resource.GetAsset(prefab => OnPrefabLoaded(key, prefab));
            }
        }

        private void OnPrefabLoaded(string key, GameObject prefab)
        {
            // A prefab that fails to load leaves no entry but still counts as answered, so loading
            // completes without it.
            if (prefab != null)
            {
                _prefabs[key] = prefab;
            }
            _loading--;
            // With 4 prefabs requested and 1 still loading, Progress = 1 - 1/4 = 0.75.
            Progress = 1 - (float) _loading / _resources.Count;
            if (_loading == 0)
            {
                Finish();
            }
        }

        private void Finish()
        {
            // The true argument includes inactive children. None values and duplicates are
            // dropped, so two prefabs sharing a projectile type yield it once.
            Projectiles = _prefabs.Values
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
