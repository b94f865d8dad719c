using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// Effects of the map items of a location (resource ready, upgrade arrows, ...): one effect of a
	/// type per effect point, its prefab named by the item (IEffectDataProvider) and loaded from the
	/// resources; effects of a type can be hidden and shown together.
	/// </summary>
	public class EffectsController : IDisposable
	{
		private class Entry
		{
			public IResource<GameObject> Resource;
			public GameObject Effect;
			public bool Destroyed;
		}

		private readonly Dictionary<Transform, Dictionary<EffectType, Entry>> _effects = new Dictionary<Transform, Dictionary<EffectType, Entry>>();
		private readonly Dictionary<EffectType, bool> _hidden = new Dictionary<EffectType, bool>();

		/// <summary>
		/// Creates the item's effect of the type at its effect point, unless one is there already;
		/// the callback gets the effect once it is loaded.
		/// </summary>
		public void CreateEffect(IEffectDataProvider provider, EffectType type, Action<GameObject> callback)
		{
			var parent = provider.GetParent(type);
			var prefabName = provider.GetPrefabName(type);
			if (parent == null || string.IsNullOrEmpty(prefabName))
			{
				return;
			}

			Dictionary<EffectType, Entry> effects;
			if (!_effects.TryGetValue(parent, out effects))
			{
				effects = new Dictionary<EffectType, Entry>();
				_effects.Add(parent, effects);
			}
			if (effects.ContainsKey(type))
			{
				return;
			}

			var entry = new Entry { Resource = ResourceStorage.Instance.Get<GameObject>(prefabName) };
			effects.Add(type, entry);
			entry.Resource.GetAsset(prefab =>
			{
				if (entry.Destroyed || prefab == null || parent == null)
				{
					return;
				}
				entry.Effect = UnityEngine.Object.Instantiate(prefab) as GameObject;
				entry.Effect.transform.SetParent(parent, false);
				entry.Effect.SetActive(!IsHidden(type));
				if (callback != null)
				{
					callback(entry.Effect);
				}
			});
		}

		public void DestroyEffect(Transform parent, EffectType type)
		{
			Dictionary<EffectType, Entry> effects;
			Entry entry;
			if (parent == null || !_effects.TryGetValue(parent, out effects) || !effects.TryGetValue(type, out entry))
			{
				return;
			}
			effects.Remove(type);
			if (effects.Count == 0)
			{
				_effects.Remove(parent);
			}
			Destroy(entry);
		}

		/// <summary>
		/// Shows or hides every effect of the type, and the ones created later.
		/// </summary>
		public void ShowEffects(bool show, EffectType type)
		{
			_hidden[type] = !show;
			foreach (var effects in _effects.Values)
			{
				Entry entry;
				if (effects.TryGetValue(type, out entry) && entry.Effect != null)
				{
					entry.Effect.SetActive(show);
				}
			}
		}

		public void Dispose()
		{
			foreach (var effects in _effects.Values)
			{
				foreach (var entry in effects.Values)
				{
					Destroy(entry);
				}
			}
			_effects.Clear();
		}

		private bool IsHidden(EffectType type)
		{
			bool hidden;
			return _hidden.TryGetValue(type, out hidden) && hidden;
		}

		private static void Destroy(Entry entry)
		{
			entry.Destroyed = true;
			if (entry.Effect != null)
			{
				UnityEngine.Object.Destroy(entry.Effect);
			}
			entry.Resource.Dispose();
		}
	}
}
