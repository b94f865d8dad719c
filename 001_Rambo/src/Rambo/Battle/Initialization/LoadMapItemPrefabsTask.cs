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
    /// Loads the prefabs of the map objects of the battle (the prefab of each object's level and
    /// state, and its destroyed prefab), and collects their battle types and projectile types.
    /// </summary>
    public class LoadMapItemPrefabsTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly IBattleDataProvider _battleDataProvider;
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
        public string ErrorCode { get { return "LMP"; } }
        //---------------------------------

        public LoadMapItemPrefabsTask(IBattleDataProvider battleDataProvider)
        {
            _battleDataProvider = battleDataProvider;
            MapItemPrefabs = new Dictionary<string, GameObject>();
            BattleTypes = new List<string>();
            Projectiles = new List<BattleProjectileType>();
        }

        /// <summary>
        /// Prefabs by prefab name.
        /// </summary>
        public Dictionary<string, GameObject> MapItemPrefabs { get; private set; }
        public IEnumerable<string> BattleTypes { get; private set; }
        public IEnumerable<BattleProjectileType> Projectiles { get; private set; }

        /// <summary>
        /// The prefab of an object at its level and state: the state's own prefab, else the level's.
        /// </summary>
        public static string GetPrefabName(Defs defs, string defId, int level, string state)
        {
            var def = defs.objects.get(defId) as MapObjectDef;
            var levelDef = def == null ? null : def.levels.get(level) as MapObjectLevelDef;
            if (levelDef == null)
            {
                return null;
            }
            var stateDef = levelDef.states != null && state != null ? levelDef.states.get(state) as MapObjectStateDef : null;
            return stateDef != null && !string.IsNullOrEmpty(stateDef.prefab) ? stateDef.prefab : levelDef.prefab;
        }

        public void Start()
        {
            var defs = _battleDataProvider.Defs;
            var objects = _battleDataProvider.InitState.objects;
            var names = new HashSet<string>();
            var battleTypes = new List<string>();
            for (int i = 0; i < objects.length; ++i)
            {
                var obj = (ObjectState) objects[i];
                var def = defs.objects.get(obj.def) as MapObjectDef;
                if (def == null)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(def.type) && !battleTypes.Contains(def.type))
                {
                    battleTypes.Add(def.type);
                }
                var prefab = GetPrefabName(defs, obj.def, obj.level, obj.state);
                if (!string.IsNullOrEmpty(prefab))
                {
                    names.Add(prefab);
                }
                if (!string.IsNullOrEmpty(def.destroyedPrefab))
                {
                    names.Add(def.destroyedPrefab);
                }
            }
            BattleTypes = battleTypes;

            _loading = names.Count;
            if (_loading == 0)
            {
                Finish();
                return;
            }
            foreach (var name in names)
            {
                var prefabName = name;
                var resource = ResourceStorage.Instance.Get<GameObject>(prefabName);
                _resources.Add(resource);
                resource.GetAsset(prefab => OnPrefabLoaded(prefabName, prefab));
            }
        }

        private void OnPrefabLoaded(string name, GameObject prefab)
        {
            if (prefab != null)
            {
                MapItemPrefabs[name] = prefab;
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
            Projectiles = MapItemPrefabs.Values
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
