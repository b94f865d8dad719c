/*
 * Maps effect types to prefab names set up in the inspector. Each EffectLink pairs a type with a
 * prefab name and a point. In Start, EffectSettings copies the type and name of every link into a
 * dictionary, and GetPrefabName answers from that dictionary, so lookups made before Start find
 * nothing.
 */
using System;
using System.Collections.Generic;
using Rambo.Fx;
using UnityEngine;

namespace Effects
{
    [Serializable]
    public class EffectLink
    {
        /// <summary>
        /// Lets links be built in code, with the prefab name wrapped in a new PrefabName.
        /// </summary>
        public EffectLink(EffectType type, string prefabName, GameObject point)
        {
            _effectType = type;
            _effectPrefabName = new Rambo.Views.Behaviours.PrefabName() { Name = prefabName };
            _effectPoint = point;
        }

        public EffectType EffectType
        {
            get { return _effectType; }
        }
        public Rambo.Views.Behaviours.PrefabName EffectPrefabName
        {
            get { return _effectPrefabName; }
        }

        public GameObject EffectPoint
        {
            get { return _effectPoint; }
        }

        [SerializeField]
        private EffectType _effectType;
        [SerializeField]
        private Rambo.Views.Behaviours.PrefabName _effectPrefabName;
        [SerializeField]
        private GameObject _effectPoint;
    }

    public class EffectSettings : MonoBehaviour
    {
        [SerializeField]
        private List<EffectLink> _effects;

        /// <summary>
        /// Filled only in Start. The link's point is not stored here.
        /// </summary>
        private Dictionary<EffectType, string> _links = new Dictionary<EffectType, string>();

        private void Start()
        {
            // When two links share a type, the one later in the list overwrites the earlier one.
            foreach (var link in _effects)
            {
                if (_links.ContainsKey(link.EffectType))
                {
                    _links[link.EffectType] = link.EffectPrefabName.Name;
                }
                else
                {
                    _links.Add(link.EffectType, link.EffectPrefabName.Name);
                }
            }
        }

        public string GetPrefabName(EffectType effectType)
        {
            if (_links.ContainsKey(effectType))
            {
                return _links[effectType];
            }

            // Returns an empty string rather than null for a type with no link, or for any lookup
            // before Start has run.
            return string.Empty;
        }
    }
}
