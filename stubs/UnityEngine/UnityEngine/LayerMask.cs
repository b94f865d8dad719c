// Stand-in for Unity's UnityEngine.LayerMask, with Unity's built-in layers and the project's own.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>
		/// Unity reads layer names from the project's settings, but here a layer is its index in
		/// this fixed table.
		/// </summary>
		private static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Active", "Ground", "Interactive" };

		public int value { get; set; }

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Layers, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
