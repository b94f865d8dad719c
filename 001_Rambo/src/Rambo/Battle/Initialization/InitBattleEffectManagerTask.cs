/*
 * Loads and instantiates the battle effect manager prefab, then uses it to find the effect and
 * projectile prefabs the battle can need and requests them all, passing each effect's sound list
 * to the audio loader. Its inputs come from ExtractPreloadDataTask (action ids and types),
 * LoadUnitPrefabsTask (projectiles) and LoadMapItemPrefabsTask (types and projectiles), so those
 * tasks must finish before Start. All requests are issued together. A shared pending list shrinks
 * as their callbacks run, drives Progress and raises Complete when it empties. EffectManager is
 * the output that InitBattleTask reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Initialization;
using UnityEngine;
using Elravan.Audio;

namespace Rambo.Battle.Initialization
{
    public class InitBattleEffectManagerTask : ITask<ILoadingTask>, ILoadingTask
    {
        private IResource<GameObject> _effectManagerResource;
        private readonly ExtractPreloadDataTask _preloadDataTask;
        private readonly LoadUnitPrefabsTask _loadUnitsTask;
        private readonly LoadMapItemPrefabsTask _loadMapItemPrefabsTask;
        /// <summary>
        /// Number of pending loaders when requests begin; it is the denominator for Progress.
        /// </summary>
        private int _loadersCount = 0;
        /// <summary>
        /// Pending loaders; each is removed when its GetAsset callback runs.
        /// </summary>
        private readonly List<IResource<GameObject>> _loaders = new List<IResource<GameObject>>();

        //-----------LoadingTask-----------
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        
        public int Weight { get { return 10; } }
        public string ErrorMsg { get; private set; }
        public float Progress { get; private set; }
        public string LoadingText { get { return null; } }
        public string ErrorCode { get { return "BEM"; } }
        //---------------------------------

        public InitBattleEffectManagerTask(ExtractPreloadDataTask preloadDataTask, LoadUnitPrefabsTask loadUnitsTask,
                                           LoadMapItemPrefabsTask loadMapItemPrefabsTask)
        {
            _preloadDataTask = preloadDataTask;
            _loadUnitsTask = loadUnitsTask;
            _loadMapItemPrefabsTask = loadMapItemPrefabsTask;
        }

        public BattleEffectManager EffectManager { get; private set; }

        public void Start()
        {
            _effectManagerResource = ResourceStorage.Instance.Get<GameObject>("BattleEffectManager");
            _effectManagerResource.GetAsset(OnEffectManagerLoaded);
        }

        private void OnEffectManagerLoaded(UnityEngine.Object effectManager)
        {
            if (effectManager != null)
            {
                // The clone, not the loaded asset, is parented under the battle root and supplies
                // EffectManager.
                var t = UnityEngine.Object.Instantiate(effectManager) as GameObject;
                GameObjectManager.Instance.MoveToParent(GoType.Battle, t.transform);
                EffectManager = t.GetComponent<BattleEffectManager>();

                var resourceStorage = ResourceStorage.Instance;

                // The manager's own sounds are collected before the sounds of individual effects.
                var soundsList = EffectManager.GetSoundsList();
                RamboAudioBundleLoader.Instance.CollectBattleSounds(soundsList);

                foreach (var actionDefId in _preloadDataTask.ActionDefIds)
                {
                    // Action ids that BattleAction.Create cannot map are skipped.
                    var action = BattleAction.Create(actionDefId);
                    if (action == null)
                        continue;

                    var effectPrefab = EffectManager.GetEffectPrefab(action.Effect);
                    if (!string.IsNullOrEmpty(effectPrefab))
                    {
                        // Every resource in the bundle that holds the effect prefab is queued, not
                        // only the prefab itself.
                        var bundle = resourceStorage.GetBundleByResourceName(effectPrefab);
                        var resourcesInBundle = resourceStorage.GetBundleResourcesList(bundle);
                        foreach (var resourceName in resourcesInBundle)
                        {
                            _loaders.Add(resourceStorage.Get<GameObject>(resourceName));
                        }
                    }

                    // An action with a projectile also queues that projectile's prefabs.
                    if (action.Projectile != BattleProjectileType.None)
                    {
                        AddProjectileResources(action.Projectile, _loaders);
                    }
                }

                // Types from both sources are joined without removing duplicates; types with no
                // BattleTypeEffect are skipped.
                foreach (var battleType in _preloadDataTask.BattleTypes.Concat(_loadMapItemPrefabsTask.BattleTypes))
                {
                    var historyEventEffect = BattleTypeEffect.Create(battleType);
                    if (historyEventEffect == null)
                        continue;
                    var effectPrefab = EffectManager.GetEffectPrefab(historyEventEffect.Effect);
                    if (!string.IsNullOrEmpty(effectPrefab))
                    {
                        var bundle = resourceStorage.GetBundleByResourceName(effectPrefab);
                        var resourcesInBundle = resourceStorage.GetBundleResourcesList(bundle);
                        foreach (var resourceName in resourcesInBundle)
                        {
                            _loaders.Add(resourceStorage.Get<GameObject>(resourceName));
                        }
                    }
                }

                foreach (var projectileType in _loadUnitsTask.Projectiles)
                {
                    AddProjectileResources(projectileType, _loaders);
                }

                foreach (var projectileType in _loadMapItemPrefabsTask.Projectiles)
                {
                    AddProjectileResources(projectileType, _loaders);
                }

                // The count is taken after all queuing and before any request, so Progress starts
                // at 0.
                _loadersCount = _loaders.Count;

                if (_loadersCount > 0)
                {
                    // Iterating a copy keeps the enumeration valid when a callback runs inside
                    // GetAsset and removes from _loaders.
                    var copy = new List<IResource<GameObject>>(_loaders);
                    foreach (var loader in copy)
                    {
                        loader.GetAsset(go =>
                        {
                            if (go != null)
                            {
                                var effect = go.GetComponent<BattleEffect>();
                                if (effect != null)
                                {
                                    RamboAudioBundleLoader.Instance.CollectBattleSounds(effect.GetSoundsList());
                                }
                            }
                            else
                            {
                                // A null prefab is only logged; the loader is still removed below,
                                // so one failed asset does not block Complete.
                                Debug.LogError("prefab is null for " + loader.Name);
                            }

                            if (_loaders.Contains(loader))
                                _loaders.Remove(loader);
                            // For example, with 4 loaders and 1 still pending, Progress = 1 - 1/4
                            // = 0.75.
                            Progress = 1 - ((float) _loaders.Count / (float) _loadersCount);
                            // Complete fires once, from the callback that empties the list.
                            if (_loaders.Count == 0)
                            {
                                if (Complete != null)
                                    Complete.Invoke(this);
                            }
                        });
                    }
                }
                else
                {
                    // With nothing to preload, Complete fires as soon as the manager is set up.
                    if (Complete != null)
                        Complete.Invoke(this);
                }
            }
            else
            {
                // If the manager prefab fails to load, Error is raised and no effect loads start.
                if (Error != null)
                    Error.Invoke(this);
            }
        }

        public void Stop()
        {
            // Disposes the manager resource and clears the field, so later Stop calls do nothing.
            if (_effectManagerResource != null)
            {
                _effectManagerResource.Dispose();
                _effectManagerResource = null;
            }
        }

        /// <summary>
        /// One projectile type can map to several resource paths, and each is queued. A type with
        /// no prefab entry adds nothing.
        /// </summary>
        private void AddProjectileResources(BattleProjectileType projectile, List<IResource<GameObject>> loaders)
        {
            var prefab = EffectManager.GetProjectilePrefabs(projectile);
            if (prefab != null)
            {
                foreach (var prefabPath in prefab.GetResources())
                    loaders.Add(ResourceStorage.Instance.Get<GameObject>(prefabPath)); // Add projectile resouce from BattleEffectManager

            }
        }
    }
}
