using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rambo.Views
{
    /// <summary>
    /// Loads the map model of a hero (the prefab its definition names) under one parent. A new load
    /// replaces the hero shown before; Complete gets the new hero object.
    /// </summary>
    public class HeroLoader
    {
        private readonly DataCenter _dataCenter;
        private readonly Transform _parent;
        private readonly bool _worldPositionStays;
        private IResource<GameObject> _resource;
        private string _heroDefId;
        private GameObject _hero;

        public event Action<GameObject> Complete;

        public HeroLoader(DataCenter dataCenter, Transform parent, bool worldPositionStays = true)
        {
            _dataCenter = dataCenter;
            _parent = parent;
            _worldPositionStays = worldPositionStays;
        }

        /// <summary>
        /// The hero already shown (or loading) for the same definition is kept.
        /// </summary>
        public void LoadHero(string heroDefId)
        {
            if (heroDefId == _heroDefId && (_hero != null || _resource != null))
                return;

            RemoveHero();
            _heroDefId = heroDefId;
            _resource = ResourceStorage.Instance.Get<GameObject>(_dataCenter.Defs.heroes[heroDefId].prefabId);
            _resource.GetAsset(OnHeroLoaded);
        }

        /// <summary>
        /// Drops a load still running; the hero already shown stays.
        /// </summary>
        public void StopLoadingHero()
        {
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }

        public void RemoveHero()
        {
            StopLoadingHero();
            _heroDefId = null;
            if (_hero != null)
            {
                Object.Destroy(_hero);
                _hero = null;
            }
        }

        private void OnHeroLoaded(GameObject prefab)
        {
            // A load stopped before its asset arrived shows nothing.
            if (_resource == null || prefab == null || _parent == null)
                return;

            _hero = prefab.InstantiateInParent(_parent, _worldPositionStays);
            if (Complete != null)
                Complete(_hero);
        }
    }
}
