using System;
using System.Collections.Generic;
using Effects;
using Elravan.Resources;
using Rambo.Battle.View;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Common
{
	/// <summary>
	/// Sits on the model of a map item: its effect points and prefabs, GUI anchors, ground plane,
	/// upgrade marker, sounds and the terrain piece matching the location's terrain type.
	/// </summary>
	public class ViewData : MonoBehaviour
	{
		#pragma warning disable 649
		[SerializeField]
		private List<EffectLink> _effects = new List<EffectLink>();
		[SerializeField]
		private Vector3 _topGuiAnchor;
		[SerializeField]
		private Vector3 _bottomGuiAnchor;
		[SerializeField]
		private GameObject _groundPlane;
		[SerializeField]
		private GameObject _upgradableMarker;
		[SerializeField]
		private BattleAudio _battleAudio = new BattleAudio();
		[SerializeField]
		private string _terrainPrefab;
		#pragma warning restore 649

		private Dictionary<EffectType, EffectLink> _links;
		private string _terrainType;

		public Vector3 TopGuiAnchor { get { return _topGuiAnchor; } }
		public Vector3 BottomGuiAnchor { get { return _bottomGuiAnchor; } }
		public GameObject GroundPlane { get { return _groundPlane; } }
		public BattleAudio BattleAudio { get { return _battleAudio; } }

		/// <summary>
		/// The effect links by type; a type listed twice keeps its first entry.
		/// </summary>
		public Dictionary<EffectType, EffectLink> Links
		{
			get
			{
				if (_links == null)
				{
					_links = new Dictionary<EffectType, EffectLink>();
					foreach (var link in _effects)
					{
						if (!_links.ContainsKey(link.EffectType))
						{
							_links.Add(link.EffectType, link);
						}
					}
				}
				return _links;
			}
		}

		public string GetPrefabName(EffectType type)
		{
			EffectLink link;
			if (Links.TryGetValue(type, out link) && link.EffectPrefabName != null)
			{
				return link.EffectPrefabName.Name;
			}
			return null;
		}

		public void SetUpgradableMarkerVisible(bool visible)
		{
			if (_upgradableMarker != null)
			{
				_upgradableMarker.SetActive(visible);
			}
		}

		public void SetTerrainType(string terrainType)
		{
			_terrainType = terrainType;
		}

		/// <summary>
		/// Loads the terrain piece named by the prefab and the terrain type ("name_type"), places it
		/// under this object and then calls back; without a terrain prefab it calls back on the next
		/// frame, as after a load: the tools select themselves after creating their model.
		/// </summary>
		public void LoadTerrain(Action onLoaded)
		{
			if (string.IsNullOrEmpty(_terrainPrefab))
			{
				Elravan.Common.Timer.Create(0f, onLoaded);
				return;
			}
			var name = string.IsNullOrEmpty(_terrainType) ? _terrainPrefab : _terrainPrefab + "_" + _terrainType;
			ResourceStorage.Instance.Get<GameObject>(name).GetAsset(prefab =>
			{
				if (prefab != null && this != null)
				{
					var terrain = Instantiate(prefab) as GameObject;
					terrain.transform.SetParent(transform, false);
				}
				onLoaded();
			});
		}
	}
}
