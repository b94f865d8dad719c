/*
 * Init starts a coroutine on the BattleEffectManager that advances the clock and calls
 * State.update, and during that update the simulation calls back the IEventHandler methods here.
 * These callbacks keep views in two dictionaries keyed by simulation ids, one for map items and
 * one for units, and look targets up in them. A callback for an id that is unknown or already
 * removed therefore does nothing. Effects go through BattleEffectManager.CreateBattleEffect, which
 * gets both dictionaries. Uninit undoes what Init and the callbacks built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Battle.Initialization;
using Rambo.Battle.View;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle
{
    /// <summary>
    /// Shows the battle simulation: runs State.update every frame on the battle clock (milliseconds,
    /// scaled by the battle speed), and turns the simulation's events into map item and unit views
    /// and battle effects. Battle positions (x, y) are the world's (x, z).
    /// </summary>
    public class BattleVisualizer : IEventHandler
    {
        private readonly string _mapId;
        /// <summary>
        /// Prefabs preloaded for this map, keyed by prefab name; they are tried before the resource
        /// storage.
        /// </summary>
        private readonly Dictionary<string, GameObject> _mapItemPrefabs;
        private readonly BattleEffectManager _effectManager;

        /// <summary>
        /// Live map item views, keyed by simulation object id.
        /// </summary>
        private readonly Dictionary<int, MapItem> _mapItems = new Dictionary<int, MapItem>();
        /// <summary>
        /// The def of each created object; entries are never removed, so OnObjectDestroyed can
        /// still report the def after the view is gone.
        /// </summary>
        private readonly Dictionary<int, string> _mapItemDefs = new Dictionary<int, string>();
        /// <summary>
        /// Live unit views, keyed by simulation unit id; unit ids and object ids are separate keys.
        /// </summary>
        private readonly Dictionary<int, UnitView> _units = new Dictionary<int, UnitView>();

        /// <summary>
        /// Battle clock in milliseconds, kept as a float so fractions of a frame add up: three 16.7
        /// ms frames give 50.1, and update gets 50.
        /// </summary>
        private float _time;
        private Coroutine _updateCoroutine;
        /// <summary>
        /// The single tutorial arrow, or null when none is shown.
        /// </summary>
        private GameObject _arrow;

        public BattleVisualizer(string mapId, Dictionary<string, GameObject> mapItemPrefabs, BattleEffectManager effectManager)
        {
            _mapId = mapId;
            _mapItemPrefabs = mapItemPrefabs;
            _effectManager = effectManager;
        }

        /// <summary>
        /// Raised once, when the simulation ends the battle.
        /// </summary>
        public event Action BattleEnded;

        /// <summary>
        /// Raised with the def and id of each destroyed map object.
        /// </summary>
        public event Action<string, int> OnObjectDestroyed;

        /// <summary>
        /// Set by Init and disposed by Uninit.
        /// </summary>
        public BattleTool BattleTool { get; private set; }

        public bool IsBattleEnded { get; private set; }

        public void Init(BattleTool battleTool)
        {
            BattleTool = battleTool;
            // The effect manager hosts the coroutine, so Uninit stops it there.
            _updateCoroutine = _effectManager.StartCoroutine(UpdateLoop());
        }

        private IEnumerator UpdateLoop()
        {
            // Ends on the frame after BattleEnd sets IsBattleEnded, or when the simulation
            // instance is gone.
            while (!IsBattleEnded && State.instance != null)
            {
                _time += Time.deltaTime * 1000f;
                State.instance.update((int) _time);
                yield return null;
            }
            // Cleared when the loop ends, so Uninit does not stop a finished coroutine.
            _updateCoroutine = null;
        }

        /// <summary>
        /// Stops the clock, removes the views and releases the simulation.
        /// </summary>
        public void Uninit()
        {
            // The clock stops first, so no update calls into views that are being destroyed.
            if (_updateCoroutine != null && _effectManager != null)
            {
                _effectManager.StopCoroutine(_updateCoroutine);
                _updateCoroutine = null;
            }
            foreach (var mapItem in _mapItems.Values)
            {
                // Unity's null check also catches a view destroyed elsewhere.
                if (mapItem != null)
                    UnityEngine.Object.Destroy(mapItem.gameObject);
            }
            foreach (var unit in _units.Values)
            {
                if (unit != null)
                    UnityEngine.Object.Destroy(unit.gameObject);
            }
            _mapItems.Clear();
            _units.Clear();
            HideArrow();
            if (BattleTool != null)
            {
                BattleTool.Dispose();
            }
            if (State.instance != null)
            {
                // The simulation is released last, after the views and the tool.
                State.instance.done();
            }
        }

        private static Vector3 ToWorld(Vec2f pos)
        {
            // Simulation (x, y) maps to world (x, 0, y): (3, 5) becomes (3, 0, 5).
            return new Vector3((float) pos.x, 0f, (float) pos.y);
        }

        private static GameObject GetLoadedPrefab(string name)
        {
            // Null for an empty name; otherwise the storage's asset, which is null while the
            // resource is not ready.
            return string.IsNullOrEmpty(name) ? null : ResourceStorage.Instance.Get<GameObject>(name).Asset;
        }

        #region Tutorial

        public void HighlightMapItem(int id, bool highlight)
        {
            MapItem mapItem;
            if (_mapItems.TryGetValue(id, out mapItem) && mapItem != null)
            {
                if (highlight)
                    mapItem.Hilight();
                else
                    mapItem.Unhilight();
            }
        }

        public void ShowArrow(Vector3 position, float angle)
        {
            // Only one arrow exists at a time; a new one replaces the old one.
            HideArrow();
            var prefab = GetLoadedPrefab(_effectManager.GetEffectPrefab(BattleEffectType.DeployMark));
            // Without the loaded DeployMark prefab, an empty object still marks the spot.
            _arrow = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject("arrow");
            _arrow.transform.position = position;
            // The angle turns the arrow about the vertical axis, in degrees.
            _arrow.transform.rotation = Quaternion.Euler(0f, angle, 0f);
        }

        public void HideArrow()
        {
            if (_arrow != null)
            {
                UnityEngine.Object.Destroy(_arrow);
                _arrow = null;
            }
        }

        public Vector3 GetCenterOfFirstDeployZone()
        {
            var mapDef = State.instance.defs.maps.get(_mapId) as MapDef;
            if (mapDef == null || mapDef.deploy == null || mapDef.deploy.Length == 0)
            {
                // No map def, or no deploy zones, gives the origin.
                return Vector3.zero;
            }
            var zone = mapDef.deploy[0];
            // Midpoint of the zone's corners: min (0, 0) and max (10, 4) give (5, 0, 2).
            return new Vector3((zone.min.x + zone.max.x) / 2f, 0f, (zone.min.y + zone.max.y) / 2f);
        }

        #endregion

        #region Objects

        public void ObjectCreate(string def, int objId, int level, string state, Vec2f pos)
        {
            var objectDef = State.instance.defs.objects.get(def) as MapObjectDef;
            var prefabName = LoadMapItemPrefabsTask.GetPrefabName(State.instance.defs, def, level, state);
            GameObject prefab;
            // Prefab lookup order: the preloaded prefabs, then the resource storage, then an empty
            // object named after the def, so every object gets a view.
            if (prefabName == null || !_mapItemPrefabs.TryGetValue(prefabName, out prefab))
            {
                prefab = GetLoadedPrefab(prefabName);
            }
            var go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject(def);
            go.transform.position = ToWorld(pos);
            GameObjectManager.Instance.MoveToParent(GoType.Battle, go.transform);

            // A prefab without a MapItem gets one added, so every object has a view to drive.
            var mapItem = go.GetComponent<MapItem>();
            if (mapItem == null)
                mapItem = go.AddComponent<MapItem>();
            mapItem.Init(_effectManager, null, objectDef, level, state, true);
            _mapItems[objId] = mapItem;
            _mapItemDefs[objId] = def;
        }

        public void ObjectDestroy(int objId)
        {
            MapItem mapItem;
            if (_mapItems.TryGetValue(objId, out mapItem))
            {
                // Removed before Dead runs, so later callbacks for this id find nothing.
                _mapItems.Remove(objId);
                if (mapItem != null)
                    mapItem.Dead();
            }
            string def;
            _mapItemDefs.TryGetValue(objId, out def);
            // Raised even for an id with no view; def is null when the object was never created
            // here.
            if (OnObjectDestroyed != null)
                OnObjectDestroyed(def, objId);
        }

        public void ObjectTarget(int objId, int unitId)
        {
            var mapItem = GetMapItem(objId);
            if (mapItem == null) return;
            var unit = GetUnit(unitId);
            // An unknown unit clears the target.
            mapItem.SetTarget(unit != null ? unit.transform : null);
        }

        public void ObjectFireStart(int objId)
        {
            var mapItem = GetMapItem(objId);
            if (mapItem != null)
                mapItem.BeginAttack();
        }

        public void ObjectFireEnd(int objId)
        {
        }

        public void ObjectShotOn(int objId, int unitId, int hitDelay)
        {
            var mapItem = GetMapItem(objId);
            // Nothing is shot when either the object or the unit is unknown.
            var unit = GetUnit(unitId);
            if (mapItem != null && unit != null)
                mapItem.MakeShot(unit.gameObject, BattleEffectDamageType.Unit, hitDelay);
        }

        public void ObjectShotAt(int objId, Vec2f pos, int hitDelay)
        {
            var mapItem = GetMapItem(objId);
            if (mapItem != null)
                mapItem.MakeShot(ToWorld(pos), BattleEffectDamageType.Ground, hitDelay);
        }

        public void ObjectMiss(int objId, Vec2f pos)
        {
        }

        public void ObjectHit(int objId, double health)
        {
            var mapItem = GetMapItem(objId);
            // Health arrives as a double and is narrowed to float for the view.
            if (mapItem != null)
                mapItem.Health = (float) health;
        }

        public void ObjectFreeze(int objId, bool enter)
        {
            StatusEffect(BattleEffectType.Freeze, objId, enter);
        }

        public void ObjectBurn(int objId, bool enter)
        {
            StatusEffect(BattleEffectType.Burn, objId, enter);
        }

        private MapItem GetMapItem(int objId)
        {
            MapItem mapItem;
            return _mapItems.TryGetValue(objId, out mapItem) ? mapItem : null;
        }

        #endregion

        #region Units

        public void UnitCreate(string def, int unitId, Vec2f pos, int squadId)
        {
            // Looks the def up among units first, then among heroes.
            var unitDef = (State.instance.defs.units.get(def) ?? State.instance.defs.heroes.get(def)) as UnitDef;
            var prefab = GetLoadedPrefab(unitDef != null ? unitDef.prefab : null);
            var go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject(def);
            go.transform.position = ToWorld(pos);
            GameObjectManager.Instance.MoveToParent(GoType.Battle, go.transform);

            var unit = go.GetComponent<UnitView>();
            if (unit == null)
                unit = go.AddComponent<UnitView>();
            unit.Init(_effectManager, def, squadId, unitId, true);
            _units[unitId] = unit;
        }

        public void UnitDestroy(int unitId)
        {
            // RemoveUnit's flag tells the view whether the unit died or retreated.
            RemoveUnit(unitId, false);
        }

        public void UnitRetreat(int unitId)
        {
            RemoveUnit(unitId, true);
        }

        private void RemoveUnit(int unitId, bool retreat)
        {
            UnitView unit;
            if (_units.TryGetValue(unitId, out unit))
            {
                _units.Remove(unitId);
                if (unit != null)
                    unit.Dead(retreat);
            }
        }

        public void UnitMove(int unitId, Vec2f start, int startAt, Vec2f end, int endAt)
        {
            var unit = GetUnit(unitId);
            // Gives a duration in seconds and a start delay in clock milliseconds: startAt 2000,
            // endAt 3500 and a clock of 1800.4 give 1.5 s and 200. A move that has already begun
            // gets a delay of 0.
            if (unit != null)
                unit.Move(ToWorld(start), ToWorld(end), (endAt - startAt) / 1000f, Math.Max(0, startAt - (int) _time));
        }

        public void UnitStop(int unitId, Vec2f pos)
        {
            var unit = GetUnit(unitId);
            if (unit != null)
                unit.Stop(ToWorld(pos));
        }

        public void UnitTarget(int unitId, int objId, bool building)
        {
            var unit = GetUnit(unitId);
            if (unit == null) return;
            // The building flag selects which dictionary the id is looked up in; the cast gives
            // both branches the type Component.
            var target = building ? (Component) GetMapItem(objId) : GetUnit(objId);
            unit.SetTarget(target != null ? target.transform : null);
        }

        public void UnitAttack(int unitId, int objId, bool building)
        {
            // An attack only sets the target; the shots come through the shot callbacks.
            UnitTarget(unitId, objId, building);
        }

        public void UnitFireStart(int unitId)
        {
            var unit = GetUnit(unitId);
            if (unit != null)
                unit.BeginAttack();
        }

        public void UnitFireEnd(int unitId)
        {
        }

        public void UnitShotOn(int unitId, int objId, bool building, int hitDelay)
        {
            var unit = GetUnit(unitId);
            var target = building ? (Component) GetMapItem(objId) : GetUnit(objId);
            // Shots at buildings and shots at units carry different damage types.
            if (unit != null && target != null)
                unit.MakeShot(target.gameObject, building ? BattleEffectDamageType.Building : BattleEffectDamageType.Unit, hitDelay);
        }

        public void UnitShotAt(int unitId, Vec2f pos, int hitDelay)
        {
            var unit = GetUnit(unitId);
            // Ground shots hit a point rather than a view.
            if (unit != null)
                unit.MakeShot(ToWorld(pos), BattleEffectDamageType.Ground, hitDelay);
        }

        public void UnitMiss(int unitId, Vec2f pos)
        {
        }

        public void UnitHit(int unitId, double health)
        {
            var unit = GetUnit(unitId);
            if (unit != null)
                unit.SetHealth((float) health);
        }

        public void UnitFreeze(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Freeze, unitId, enter);
        }

        public void UnitBurn(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Burn, unitId, enter);
        }

        public void UnitHeal(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Healing, unitId, enter);
        }

        public void UnitShock(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Shock, unitId, enter);
        }

        public void UnitSmoke(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Smoke, unitId, enter);
        }

        public void UnitEnrage(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Enrage, unitId, enter);
        }

        public void UnitAcid(int unitId, bool enter)
        {
            StatusEffect(BattleEffectType.Acidify, unitId, enter);
        }

        public void UnitSpeedup(int unitId, double coef)
        {
        }

        private UnitView GetUnit(int unitId)
        {
            UnitView unit;
            return _units.TryGetValue(unitId, out unit) ? unit : null;
        }

        #endregion

        #region Battle

        public void BattleEnd()
        {
            if (IsBattleEnded)
                return;
            // Set first, so a second BattleEnd returns early and BattleEnded is raised only once.
            IsBattleEnded = true;
            if (BattleTool != null)
                BattleTool.LockBattleActions = true;
            if (BattleEnded != null)
                BattleEnded();
        }

        /// <summary>
        /// An action used by the player: its effect plays where it was aimed.
        /// </summary>
        public void DoAction(string name, Vec2f pos, int arg, int cdEnd)
        {
            var action = BattleAction.Create(name);
            // Actions without an effect show nothing; the effect gets id -1 because no simulation
            // id names it.
            if (action != null && action.Effect != BattleEffectType.None)
                StartEffect(action.Effect, -1, ToWorld(pos), null);
        }

        public void StartFX(string name, int id, Vec2f pos, haxe.root.Array args)
        {
            BattleEffectType type;
            // The effect name is matched to BattleEffectType ignoring case; unknown names are
            // logged and skipped.
            if (Enum.TryParse(name, true, out type))
                StartEffect(type, id, ToWorld(pos), args);
            else
                Debug.LogWarning("Unknown battle effect " + name);
        }

        public void StopFX(int id)
        {
            // Takes the same id that StartFX stored on the effect.
            _effectManager.StopEffect(id);
        }

        /// <summary>
        /// A status effect (freeze, burn, ...) on a unit or object: BattleSizeEffect-style effects
        /// take the target id and whether it is applied.
        /// </summary>
        private void StatusEffect(BattleEffectType type, int id, bool enter)
        {
            var args = new haxe.root.Array();
            args.push(id);
            args.push(enter);
            // Units are looked up before map items, so a unit with the same id wins; with neither,
            // the effect is placed at the origin.
            Component target = (Component) GetUnit(id) ?? GetMapItem(id);
            StartEffect(type, id, target != null ? target.transform.position : Vector3.zero, args);
        }

        private void StartEffect(BattleEffectType type, int id, Vector3 position, haxe.root.Array args)
        {
            var effect = _effectManager.CreateBattleEffect(type, position, State.instance, _mapItems, _units, args);
            // The manager may give no effect for a type, and then nothing plays.
            if (effect == null)
                return;
            // StopFX later passes this same id to the manager.
            effect.Id = id;
            effect.StartEffect();
        }

        #endregion
    }
}
