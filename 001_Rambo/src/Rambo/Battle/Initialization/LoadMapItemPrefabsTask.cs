using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// Loads the prefabs of the map objects of the battle (the prefab of each object's level and
    /// state, and its destroyed prefab), and collects their battle types and projectile types.
    /// </summary>
    public class LoadMapItemPrefabsTask : LoadPrefabsTask
    {
        private readonly IBattleDataProvider _battleDataProvider;

        public override string ErrorCode { get { return "LMP"; } }

        public LoadMapItemPrefabsTask(IBattleDataProvider battleDataProvider)
        {
            _battleDataProvider = battleDataProvider;
            BattleTypes = new List<string>();
        }

        /// <summary>
        /// Prefabs by prefab name.
        /// </summary>
        public Dictionary<string, GameObject> MapItemPrefabs { get { return Prefabs; } }
        public IEnumerable<string> BattleTypes { get; private set; }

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

        public override void Start()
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
            Load(names.ToDictionary(name => name));
        }
    }
}
