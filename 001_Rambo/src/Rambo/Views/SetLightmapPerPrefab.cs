using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Views
{
	/// <summary>
	/// Sits on a location prefab and gives its renderers back the lightmap index and offset they were
	/// baked with, which an instantiated prefab loses.
	/// </summary>
	public class SetLightmapPerPrefab : MonoBehaviour
	{
		[Serializable]
		private class RendererLightmap
		{
			public Renderer Renderer;
			public int LightmapIndex = -1;
			public Vector4 LightmapScaleOffset;
		}

		#pragma warning disable 649
		[SerializeField]
		private List<RendererLightmap> _renderers = new List<RendererLightmap>();
		#pragma warning restore 649

		public void Initialize()
		{
			foreach (var entry in _renderers)
			{
				if (entry.Renderer != null)
				{
					entry.Renderer.lightmapIndex = entry.LightmapIndex;
					entry.Renderer.lightmapScaleOffset = entry.LightmapScaleOffset;
				}
			}
		}
	}
}
