using System.Collections.Generic;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views
{
	/// <summary>
	/// Shows a training ground's units on its ground. The layout is the map of the pair with the
	/// greatest MinUnits not above the capacity; one unit stands on each of its first spots.
	/// </summary>
	public class UnitPlacement : MonoBehaviour
	{
		[SerializeField] private UnitPlacementPair[] _maps = new UnitPlacementPair[0];

		private GameObject _unitPrefab;
		private readonly List<GameObject> _units = new List<GameObject>();
		private UnitPlacementMap _map;

		public void Init(GameObject unitPrefab, int count, int capacity)
		{
			_unitPrefab = unitPrefab;
			SetUnitCount(count, capacity);
		}

		public void SetUnitCount(int count, int capacity)
		{
			var map = SelectMap(capacity);
			if (map != _map)
			{
				// Units on the spots of another layout are placed again.
				ClearUnits();
				_map = map;
			}
			foreach (var pair in _maps)
			{
				if (pair.Map != null)
					pair.Map.gameObject.SetActive(pair.Map == _map);
			}

			var shown = (_map == null || _unitPrefab == null) ? 0 : Mathf.Min(count, _map.Capacity);
			while (_units.Count > shown)
			{
				Destroy(_units[_units.Count - 1]);
				_units.RemoveAt(_units.Count - 1);
			}
			while (_units.Count < shown)
			{
				_units.Add(_unitPrefab.InstantiateInParent(_map.GetPoint(_units.Count), false));
			}
		}

		private UnitPlacementMap SelectMap(int capacity)
		{
			UnitPlacementPair best = null;
			foreach (var pair in _maps)
			{
				if (pair.MinUnits <= capacity && (best == null || pair.MinUnits > best.MinUnits))
					best = pair;
			}
			return best != null ? best.Map : null;
		}

		private void ClearUnits()
		{
			foreach (var unit in _units)
				Destroy(unit);
			_units.Clear();
		}
	}
}
