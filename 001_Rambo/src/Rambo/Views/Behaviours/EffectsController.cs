using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Creates the effects of the map items from their prefabs, one per effect point and type,
    /// and shows, hides and destroys them.
    /// </summary>
    public class EffectsController : IDisposable
    {
        private class Effect
        {
            public Transform Parent;
            public EffectType Type;
            public IResource<GameObject> Resource;
            public GameObject Instance;
        }

        private readonly List<Effect> _effects = new List<Effect>();
        private readonly Dictionary<EffectType, bool> _shown = new Dictionary<EffectType, bool>();

        /// <summary>
        /// Loads the provider's prefab for the type and places it under the provider's parent for it;
        /// an effect already there is replaced. The callback gets the created object.
        /// </summary>
        public void CreateEffect(IEffectDataProvider provider, EffectType type, Action<GameObject> callback)
        {
            var parent = provider.GetParent(type);
            DestroyEffect(parent, type);

            var effect = new Effect { Parent = parent, Type = type };
            _effects.Add(effect);
            effect.Resource = ResourceStorage.Instance.Get<GameObject>(provider.GetPrefabName(type));
            effect.Resource.GetAsset(prefab =>
            {
                if (!_effects.Contains(effect) || prefab == null || effect.Parent == null) return;

                effect.Instance = (GameObject)UnityEngine.Object.Instantiate(prefab, effect.Parent.position, effect.Parent.rotation);
                effect.Instance.transform.parent = effect.Parent;
                bool shown;
                if (_shown.TryGetValue(type, out shown)) effect.Instance.SetActive(shown);
                if (callback != null) callback(effect.Instance);
            });
        }

        public void DestroyEffect(Transform parent, EffectType type)
        {
            var effect = _effects.Find(e => e.Parent == parent && e.Type == type);
            if (effect == null) return;

            _effects.Remove(effect);
            Release(effect);
        }

        /// <summary>
        /// Shows or hides every effect of the type, and the ones created after.
        /// </summary>
        public void ShowEffects(bool show, EffectType type)
        {
            _shown[type] = show;
            foreach (var effect in _effects)
            {
                if (effect.Type == type && effect.Instance != null) effect.Instance.SetActive(show);
            }
        }

        public void Dispose()
        {
            foreach (var effect in _effects) Release(effect);
            _effects.Clear();
        }

        private static void Release(Effect effect)
        {
            if (effect.Instance != null) UnityEngine.Object.Destroy(effect.Instance);
            if (effect.Resource != null) effect.Resource.Dispose();
        }
    }
}
