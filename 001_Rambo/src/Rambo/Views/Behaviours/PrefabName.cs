using System;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// The resource name of a prefab, picked in the inspector.
	/// </summary>
	[Serializable]
	public class PrefabName
	{
		[SerializeField]
		private string _name;

		public string Name { get { return _name; } set { _name = value; } }
	}
}
