/*
 * Serializable pair of a minimum unit count and placement map.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	[System.Serializable]
	public class UnitPlacementPair
	{
		public int MinUnits;
		public UnitPlacementMap Map;
	}
}
