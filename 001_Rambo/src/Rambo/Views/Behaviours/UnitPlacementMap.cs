using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// One layout of a training ground's units: each child is the spot of one unit, in the order
	/// the units fill them.
	/// </summary>
	public class UnitPlacementMap : MonoBehaviour
	{
		public int Capacity
		{
			get { return transform.childCount; }
		}

		public Transform GetPoint(int index)
		{
			return transform.GetChild(index);
		}
	}
}
