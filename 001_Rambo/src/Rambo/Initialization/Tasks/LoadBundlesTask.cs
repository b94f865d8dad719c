/*
 * Loads the startup asset bundles in two stages. First it loads the two shared resources; only
 * after both are delivered does it start loading a fixed list of named bundles all at once.
 * Progress is weighted by size: each bundle's reported fraction times its size, summed and divided
 * by the total size. _sharedResources and _toLoad hold what is still outstanding, and Stop
 * disposes or unloads whatever remains in them. ResourceStorage.Instance must already exist when
 * Start runs.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;

namespace Rambo.Initialization.Tasks
{
    public class LoadBundlesTask : ITask<ILoadingTask>, ILoadingTask
    {
        /// <summary>
        /// Sum of bundle sizes, computed in LoadCommon; until then it is zero and Progress reports
        /// 0.
        /// </summary>
        private long _totalSize;
        private string _loadingTextLocale;

        /// <summary>
        /// Shared resources whose asset has not been delivered yet; entries are removed as their
        /// callbacks arrive.
        /// </summary>
        private readonly List<IResource<UnityEngine.GameObject>> _sharedResources = new List<IResource<UnityEngine.GameObject>>();

        /// <summary>
        /// Bundles still pending; the task completes when this list becomes empty.
        /// </summary>
        private readonly List<string> _toLoad = new List<string>();
        private readonly Dictionary<string, long> _bundlesSize = new Dictionary<string, long>();
        private readonly Dictionary<string, float> _bundlesProgress = new Dictionary<string, float>();

        public LoadBundlesTask()
        { }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight
        {
            get { return 100; }
        }
        
        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LBST"; }
        }

        public void Start()
        {
            UnityEngine.Debug.Log("start loading initial bundles");
            
            _toLoad.Add("Base");
            _toLoad.Add("BattleIcons");
            _toLoad.Add("Flags");
            _toLoad.Add("Market");
            _toLoad.Add("Heroes");

            _toLoad.Add("Consumables");
            _toLoad.Add("Premium");
            _toLoad.Add("Contracts");

            // Later used as a String.Format pattern with the percentage as {0}.
            _loadingTextLocale = Elravan.Locale.Locale.TryGet("loading_bundles_text");

            LoadShared();
        }

        private void LoadShared()
        {
            _sharedResources.Add(ResourceStorage.Instance.Get<UnityEngine.GameObject>("SharedShaders"));
            _sharedResources.Add(ResourceStorage.Instance.Get<UnityEngine.GameObject>("SharedTextures"));

            // Loops over a copy because a callback can run synchronously and remove entries from
            // _sharedResources during the loop.
            var sharedResources = new List<IResource<UnityEngine.GameObject>>(_sharedResources);
            foreach (var resource in sharedResources)
            {
                var current = resource;
                current.GetAsset(delegate(UnityEngine.GameObject gameObject)
                {
                    _sharedResources.Remove(current);
                    OnSharedResourceLoaded(gameObject);
                });
            }
        }

        private void OnSharedResourceLoaded(UnityEngine.GameObject gameObject)
        {
            // Waits on the list being empty, not on the delivered object, so LoadCommon starts
            // after the last shared resource arrives.
            if (_sharedResources.Count == 0)
                LoadCommon();
        }

        private void LoadCommon()
        {
            _totalSize = 0;
            foreach (var b in _toLoad)
            {
                // All sizes are taken before any load starts, so the total stays fixed while
                // progress is reported.
                _bundlesSize[b] = ResourceStorage.Instance.GetBundleSize(b);
                _bundlesProgress[b] = 0f;
                _totalSize += _bundlesSize[b];
            }

            // Over a copy: a bundle already loaded reports at once and leaves _toLoad.
            foreach (var name in new List<string>(_toLoad))
            {
                // Every bundle shares the same completion and progress handlers, keyed by bundle
                // name.
                ResourceStorage.Instance.LoadBundle(name, BundlesLoaded, OnBunbleLoadingProgressChanged);
            }
        }

        private void BundlesLoaded(string s)
        {
            // Forced to 1 so the bundle counts at full size even if its last progress report was
            // lower.
            _bundlesProgress[s] = 1;
            _toLoad.Remove(s);
            if (_toLoad.Count != 0)
                return;

            UnityEngine.Debug.Log("Initial bundles loading done");
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnBunbleLoadingProgressChanged(string name, float progress)
        {
            _bundlesProgress[name] = progress;
        }

        /// <summary>
        /// Example: bundles of size 300 and 100 at progress 0.5 and 1 give 150 + 100 = 250, and 250
        /// / 400 = 0.625. Each term is truncated to long before it is summed.
        /// </summary>
        public float Progress
        {
            get
            {
                if (_totalSize > 0)
                {
                    long currentSize = 0;
                    foreach (var key in _bundlesSize.Keys)
                    {
                        currentSize += (long) (_bundlesSize[key] * _bundlesProgress[key]);
                    }

                    return currentSize / (float) _totalSize;
                }
                return 0f;
            }
        }

        public string LoadingText
        {
            get
            {
                // A progress of 0.625 shows as 62 percent; the text stays null until some progress
                // is reported.
                float p = Progress;
                if (p > 0)
                    return String.Format(_loadingTextLocale, (int) (p * 100));
                return null;
            }
        }
        
        /// <summary>
        /// Only what is still outstanding is released; bundles that have already finished loading
        /// stay loaded.
        /// </summary>
        public void Stop()
        {
            foreach (var resource in _sharedResources)
            {
                resource.Dispose();
            }

            foreach (var name in _toLoad)
            {
                ResourceStorage.Instance.UnLoadBundle(name);
            }
        }
        
    }
}
