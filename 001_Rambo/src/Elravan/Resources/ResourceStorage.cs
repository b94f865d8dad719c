namespace Elravan.Resources
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Common.Resources;

    /// <summary>
    /// Hands out resources by name and loads the bundles that hold them through its
    /// BundleProvider. It counts the handles given out per resource: UnloadUnused releases the
    /// loaded bundles none of whose resources is still held.
    /// </summary>
    public class ResourceStorage
    {
        private readonly BundleProvider _provider;

        private readonly Dictionary<string, int> _counters = new Dictionary<string, int>();

        private readonly Dictionary<string, List<Action<bool>>> _waiting = new Dictionary<string, List<Action<bool>>>();

        private readonly HashSet<Bundle> _loaded = new HashSet<Bundle>();

        public ResourceStorage(BundleProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            _provider = provider;
            Instance = this;
        }

        public static ResourceStorage Instance { get; private set; }

        /// <summary>
        /// Raised with a bundle that could not be loaded.
        /// </summary>
        public event Action<Bundle> BundleLoadError;

        /// <summary>
        /// The resource of that name; null when no name is given (an icon a def leaves out).
        /// </summary>
        public IResource<T> Get<T>(string name) where T : UnityEngine.Object
        {
            if (name == null)
            {
                return null;
            }
            int count;
            _counters.TryGetValue(name ?? string.Empty, out count);
            _counters[name ?? string.Empty] = count + 1;
            return new Resource<T>(this, name);
        }

        /// <summary>
        /// The name of the bundle that holds the resource; null for a resource of the Resources
        /// folder.
        /// </summary>
        public string GetBundleByResourceName(string name)
        {
            var bundle = _provider.GetBundleByResourceName(name);
            return bundle != null ? bundle.Name : null;
        }

        public List<string> GetBundleResourcesList(string bundleName)
        {
            var bundle = _provider.GetBundle(bundleName);
            return bundle != null ? new List<string>(bundle.Resources) : new List<string>();
        }

        public long GetBundleSize(string bundleName)
        {
            var bundle = _provider.GetBundle(bundleName);
            return bundle != null ? bundle.Size : 0;
        }

        /// <summary>
        /// Loads a bundle by name; done gets the name once it is loaded (at once for a name the
        /// manifest does not list), progress gets the name and a value from 0 to 1.
        /// </summary>
        public void LoadBundle(string bundleName, Action<string> done, Action<string, float> progress)
        {
            var bundle = _provider.GetBundle(bundleName);
            if (bundle == null)
            {
                if (done != null)
                {
                    done(bundleName);
                }
                return;
            }

            Load(bundle, p =>
            {
                if (progress != null)
                {
                    progress(bundleName, p);
                }
            }, ok =>
            {
                if (ok && done != null)
                {
                    done(bundleName);
                }
            });
        }

        public void UnLoadBundle(string bundleName)
        {
            var bundle = _provider.GetBundle(bundleName);
            if (bundle != null)
            {
                Release(bundle);
            }
        }

        /// <summary>
        /// Releases the loaded bundles whose resources are no longer held by any handle.
        /// </summary>
        public void UnloadUnused()
        {
            foreach (var bundle in _loaded.ToList())
            {
                if (bundle.Resources.All(r => !_counters.ContainsKey(r)))
                {
                    Release(bundle);
                }
            }

            UnityEngine.Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Forgets every handle count, so the next UnloadUnused frees each bundle that is not asked
        /// for again.
        /// </summary>
        public void ClearCounters()
        {
            _counters.Clear();
        }

        public void Uninit()
        {
            foreach (var bundle in _loaded.ToList())
            {
                Release(bundle);
            }

            _counters.Clear();
            _waiting.Clear();
            BundleLoadError = null;

            if (Instance == this)
            {
                Instance = null;
            }
        }

        internal T LoadAsset<T>(string name) where T : UnityEngine.Object
        {
            return _provider.LoadAsset<T>(_provider.GetBundleByResourceName(name), name);
        }

        internal bool IsReady(string name)
        {
            var bundle = _provider.GetBundleByResourceName(name);
            return bundle == null || bundle.State == BundleState.Loaded;
        }

        /// <summary>
        /// Makes sure the bundle holding the resource is loaded, then calls done.
        /// </summary>
        internal void Request(string name, Action<bool> done)
        {
            var bundle = _provider.GetBundleByResourceName(name);
            if (bundle == null)
            {
                done(true);
                return;
            }

            Load(bundle, null, done);
        }

        internal void Released(string name)
        {
            int count;
            if (_counters.TryGetValue(name ?? string.Empty, out count))
            {
                if (count <= 1)
                {
                    _counters.Remove(name ?? string.Empty);
                }
                else
                {
                    _counters[name ?? string.Empty] = count - 1;
                }
            }
        }

        private void Load(Bundle bundle, Action<float> progress, Action<bool> done)
        {
            if (bundle.State == BundleState.Loaded)
            {
                if (progress != null)
                {
                    progress(1f);
                }
                done(true);
                return;
            }

            List<Action<bool>> waiting;
            if (!_waiting.TryGetValue(bundle.Name, out waiting))
            {
                waiting = new List<Action<bool>>();
                _waiting[bundle.Name] = waiting;
            }

            waiting.Add(done);
            if (bundle.State == BundleState.Loading)
            {
                return;
            }

            bundle.State = BundleState.Loading;
            bundle.ErrorCode = null;
            _provider.Fetch(bundle, p =>
            {
                bundle.Progress = p;
                if (progress != null)
                {
                    progress(p);
                }
            }, ok => OnFetched(bundle, ok));
        }

        private void OnFetched(Bundle bundle, bool ok)
        {
            bundle.State = ok ? BundleState.Loaded : BundleState.Error;
            if (ok)
            {
                bundle.Progress = 1f;
                _loaded.Add(bundle);
            }

            List<Action<bool>> waiting;
            if (_waiting.TryGetValue(bundle.Name, out waiting))
            {
                _waiting.Remove(bundle.Name);
                foreach (var done in waiting)
                {
                    done(ok);
                }
            }

            if (!ok && BundleLoadError != null)
            {
                BundleLoadError(bundle);
            }
        }

        private void Release(Bundle bundle)
        {
            _loaded.Remove(bundle);
            bundle.State = BundleState.NotLoaded;
            bundle.Progress = 0f;
            _provider.Release(bundle);
        }
    }
}
