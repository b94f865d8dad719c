using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Fx;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Brings tribute to the location by transport (pickups, boats, trucks): one transport per group
    /// of resource types, driving along the subclass's path; a tap on a transport collects its
    /// resources, and the subclass decides what collecting does.
    /// </summary>
    public abstract class TransportManager : IDisposable
    {
        protected readonly DataCenter _dataCenter;
        protected readonly EffectsController _effectsController;
        protected readonly List<PickupView> _transport = new List<PickupView>();

        private readonly List<IResource<GameObject>> _loading = new List<IResource<GameObject>>();

        /// <summary>
        /// Raised with the resource types a tapped transport could not unload because their storage
        /// is full.
        /// </summary>
        public event Action<IEnumerable<string>> StorageFilled;

        /// <summary>
        /// No tribute is fetched until the map has set this (once the game is started); it stays set
        /// when the map's views are rebuilt for another map.
        /// </summary>
        public bool Ready { get; set; }

        protected TransportManager(DataCenter dataCenter, EffectsController effectsController)
        {
            _dataCenter = dataCenter;
            _effectsController = effectsController;
        }

        protected abstract string PrefabName { get; }

        protected abstract TransportPath GetPath();

        /// <summary>
        /// One group of resource types for each transport to send.
        /// </summary>
        protected abstract IEnumerable<IEnumerable<string>> TributeResources { get; }

        public abstract void TryGetTribute();

        protected abstract void OnTributeCollected(PickupView transport, string[] collectingResources);

        /// <summary>
        /// True once every transport that has stopped has been collected; transports still driving
        /// in are not waited for.
        /// </summary>
        protected bool IsAllTransportCollected
        {
            get { return _transport.All(transport => transport == null || transport.Collected || transport.Arriving); }
        }

        /// <summary>
        /// Every resource can be collected unless a subclass checks the storage.
        /// </summary>
        protected virtual bool CanCollectTribute(IEnumerable<string> resTypes, out IEnumerable<string> collectableResources, out IEnumerable<string> overfilledResources)
        {
            collectableResources = resTypes.ToArray();
            overfilledResources = new string[0];
            return true;
        }

        /// <summary>
        /// A transport already waiting, uncollected, with the same resource types, if any.
        /// </summary>
        protected virtual PickupView GetExistingPickup(string[] resTypes)
        {
            return _transport.FirstOrDefault(transport => transport != null && !transport.Collected &&
                transport.ResourceTypes != null && transport.ResourceTypes.SequenceEqual(resTypes));
        }

        /// <summary>
        /// Sends a transport for each group of tribute resources that none carries yet; instantly
        /// puts them at their stop at once instead of driving them in.
        /// </summary>
        protected void GetTribute(bool instantly)
        {
            _transport.RemoveAll(transport => transport == null);

            var path = GetPath();
            foreach (var group in TributeResources)
            {
                var resTypes = group.ToArray();
                if (resTypes.Length == 0) continue;

                var existing = GetExistingPickup(resTypes);
                if (existing != null)
                {
                    // A reused transport takes the new resources and shows them again if it was
                    // already collected.
                    existing.ResourceTypes = resTypes;
                    if (existing.Collected) existing.Collected = false;
                    continue;
                }

                SendTransport(path, resTypes, instantly);
            }
        }

        private void SendTransport(TransportPath path, string[] resTypes, bool instantly)
        {
            IResource<GameObject> resource = ResourceStorage.Instance.Get<GameObject>(PrefabName);
            _loading.Add(resource);
            resource.GetAsset(prefab =>
            {
                _loading.Remove(resource);
                if (prefab == null) return;

                var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
                GameObjectManager.Instance.MoveToParent(GoType.Location, go.transform);

                var transport = go.GetComponent<PickupView>();
                transport.SetData(_effectsController, CanCollectTribute);
                transport.Collect += OnTransportCollect;
                transport.StorageFilled += OnStorageFilled;

                // The queue index is the transport's place in line, so later ones stop behind it.
                int index = _transport.Count(t => t != null);
                _transport.Add(transport);
                transport.Arrive(path, resTypes, index, instantly);
            });
        }

        /// <summary>
        /// Shows each gained amount flying from the transport to the resource panel.
        /// </summary>
        protected void ShowCollectEffect(PickupView transport, Dictionary<string, int> resources)
        {
            foreach (var resource in resources)
            {
                if (resource.Value <= 0) continue;

                var resType = resource.Key;
                var amount = resource.Value;
                transport.ResourceEffectsController.CreateEffect(EffectType.GrabResourceGui, new[] { resType },
                    go => ResourceEffectsController.PlayGrabResourceGuiEffect(go, resType, amount));

                var sound = AudioSystem.Instance.GetCollectResourceSoundFromLibrary(resType);
                AudioSystem.Instance.PlaySound(sound, 1, false, false, 0, false);
            }
        }

        private void OnTransportCollect(PickupView transport, string[] collectingResources)
        {
            OnTributeCollected(transport, collectingResources);
        }

        private void OnStorageFilled(IEnumerable<string> resTypes)
        {
            if (StorageFilled != null && resTypes.Any())
            {
                StorageFilled(resTypes);
            }
        }

        public virtual void Dispose()
        {
            foreach (var resource in _loading)
            {
                resource.Dispose();
            }
            _loading.Clear();

            foreach (var transport in _transport)
            {
                if (transport != null)
                {
                    UnityEngine.Object.Destroy(transport.gameObject);
                }
            }
            _transport.Clear();
        }
    }
}
