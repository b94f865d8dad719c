/*
 * Spawns and reassigns builder objects for map items under construction. UpdateBuilders starts
 * work when a view is building, has no slot id and is not destroyed. Otherwise it sends the
 * builder working on that item back to the builders base, or, while a prefab load is pending,
 * marks the item so its queued spawn is skipped. Spawns are queued as callbacks, and all of them
 * run once the builder prefab loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Views.Behaviours;
using Elravan.Resources;
using UnityEngine;
using Elravan.Common.Resources;

namespace Rambo.Views.Common
{
    class BuildersManager : IDisposable
    {
        private const string _builderPrefabName = "Builder";
        private IMapItemView _buildersBase;
        private IResource<GameObject> _resource;
        private readonly List<BuilderView> _activeBuilders = new List<BuilderView>();
        private Action<GameObject> _callback;
        /// <summary>
        /// Item ids whose queued spawn should be dropped; cleared after each load.
        /// </summary>
        private List<int> _buildersForRemove = new List<int>();

        public void Init(IMapItemView buildersBase)
        {
            _buildersBase = buildersBase;
        }

        public bool IsInitialized
        {
            get { return _buildersBase!=null; }
        }

        public void UpdateBuilders(int mapItemId, IMapItemView view)
        {
            if (view != null && view.IsBuilding && string.IsNullOrEmpty(view.SlotId)&&!view.Model.IsDestroyed)
            {
                AddBuilder(view, view);
            }
            else
            {
                foreach (var b in _activeBuilders)
                {
                    if (b.MapItemId == mapItemId)
                    {
                        // A builder already on the base item is left alone.
                        if (_buildersBase==null||b.MapItemId!=_buildersBase.ItemId)
                        {
                            b.EndWork(_buildersBase);
                            return;
                        }
                    }
                }

                if (_callback != null)
                    _buildersForRemove.Add(mapItemId);
            }
        }

        public void Dispose()
        {
            _buildersBase = null;
            foreach (var builder in _activeBuilders)
            {
                builder.Released -= OnBuilderReleased;
                UnityEngine.Object.Destroy(builder.gameObject);
            }
            _activeBuilders.Clear();
            _callback = null;
            DisposeBuilderResource();
        }

        private void AddBuilder(IMapItemView targetMapItemView, IMapItemView startMapItemView)
        {
            // Reuses a builder currently on the base item; Init must have run first, since
            // _buildersBase is read here.
            var builder = _activeBuilders.FirstOrDefault(b => b.MapItemId==_buildersBase.ItemId);

            if (builder != null)
            {
                builder.StartWork(targetMapItemView, null);
                return;
            }

            // Callbacks accumulate, so every AddBuilder made before the load completes gets its
            // own spawn.
            _callback += (builderPrefab =>
            {
                if (_buildersForRemove.Contains(targetMapItemView.ItemId))
                {
                    _buildersForRemove.Remove(targetMapItemView.ItemId);
                    return;
                }

                var newBuilder = UnityEngine.Object.Instantiate(builderPrefab) as GameObject;
                GameObjectManager.Instance.MoveToParent(GoType.Location, newBuilder.transform);
                // Named by list size at spawn time, e.g. Builder_2 with two active builders.
                newBuilder.name = "Builder_" + _activeBuilders.Count;
                builder = newBuilder.GetComponent<BuilderView>();
                builder.StartWork(targetMapItemView, startMapItemView);
                builder.Released += OnBuilderReleased;
                _activeBuilders.Add(builder);
            });
            DisposeBuilderResource();
            _resource = ResourceStorage.Instance.Get<GameObject>(_builderPrefabName);
            _resource.GetAsset(OnResourceLoaded);
        }

        private void OnResourceLoaded(GameObject builderPrefab)
        {
            // Runs every queued spawn, then resets the queue and the removal list.
            _callback.Invoke(builderPrefab);
            _callback = null;
            _buildersForRemove.Clear();
        }

        private void OnBuilderReleased(BuilderView builder)
        {
            builder.Released -= OnBuilderReleased;
            // Released builders leave the list, but their objects are not destroyed here.
            _activeBuilders.Remove(builder);
        }

        private void DisposeBuilderResource()
        {
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }
    }
}
