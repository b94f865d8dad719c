/*
 * Applies a size-dependent effect to a unit or map item picked by id. Init reads the id and an
 * apply flag from args and looks the id up in the dictionaries that SetUnits and SetMapItems must
 * have stored beforehand. It then passes a prefab, the shared material and the flag to a handler
 * that each subclass supplies. Map items get a building prefab chosen by their real size, and the
 * object itself deactivates as soon as it is started.
 */
using UnityEngine;
using rambo.battle;
using haxe.lang;
using haxe.root;
using Rambo.Common;
using Rambo.Battle.View;
using System;
using System.Collections.Generic;
using Array = haxe.root.Array;

namespace  Rambo.Battle.Fx
{
    public abstract class BattleSizeEffect : BattleEffect
    {
        [SerializeField]
        private Material _material;
        [SerializeField]
        private GameObject _unitEffect;
        [SerializeField]
        private GameObject[] _buildingEffects;
		
		private Dictionary<int, MapItem> _mapItems;
		private Dictionary<int, UnitView> _units;
		
        protected abstract EffectHandler GetUnitHandler(UnitView unit);
        protected abstract EffectHandler GetMapItemHandler(MapItem mapItem);

        /// <summary>
        /// Maps a size to a prefab with 1-based indexing and clamps large sizes to the last entry:
        /// with three prefabs, size 1 gives index 0 and size 5 gives index 2. Sizes of zero or
        /// below throw.
        /// </summary>
        private GameObject GetBuildingEffect(int size)
        {
            if (size <= 0)
            {
                throw new IndexOutOfRangeException("Size should be more than 0 and less than " + (_buildingEffects.Length + 1));
            }
            if (size > _buildingEffects.Length)
            {
                return _buildingEffects[_buildingEffects.Length - 1]; 
            }
            return _buildingEffects[size - 1];
        }

        public override void SetMapItems(Dictionary<int, MapItem> mapItems)
        {
            _mapItems = mapItems;
        }

        public override void SetUnits(Dictionary<int, UnitView> units)
        {
            _units = units;
        }

        public override void Init(State state, Array args)
        {
			if (args.length < 2)
				Debug.LogError("Not enough arguments " + args.length);
            int id = -1;
            // args[0] goes through ToString, so a boxed number and a numeric string both parse; a
            // non-numeric id ends Init without applying anything.
            if (!int.TryParse(args[0].ToString(), out id))
            {
                Debug.LogError(String.Format("Unknown id {0} of item. MapItems: {1}, units: {2}", args[0], _mapItems, _units));
                return;
            }
			
            bool apply;
            if (!bool.TryParse(args[1].ToString(), out apply))
            {
                Debug.LogError(String.Format("Unknown apply flag {0} of item. MapItems: {1}, units: {2}", args[1], _mapItems, _units));
            }

            if (_units != null && _units.ContainsKey(id))
            {
                var view = _units[id];
                if (view != null)
                {
                    var unitHandler = GetUnitHandler(view);
                    unitHandler(_unitEffect, _material, apply);
                }
            }
			
			// A map item is checked even when a unit with the same id was already handled, so both
			// handlers can run for one id; an item without a Definition gets nothing.
			if ( _mapItems != null && _mapItems.ContainsKey(id) )
			{
                var view = _mapItems[id];
                var buildingHandler = GetMapItemHandler(view);
                if (view.Definition != null)
                {
                    buildingHandler(GetBuildingEffect(view.Definition.getRealSize()), _material, apply);
                }
            }
        }

        public override void StartEffect()
        {
            base.StartEffect();
            // The handlers in Init do the work, so starting only runs the base start and then
            // stops at once, deactivating the object.
            StopEffect();
        }

        public override void StopEffect()
        {
            base.StopEffect();
            gameObject.SetActive(false);
        }

        protected delegate void EffectHandler(GameObject effectPrefab, Material extraMaterial, bool apply);
    }
}
