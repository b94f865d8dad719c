namespace Elravan.Resources
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.Json;
    using UnityEngine;

    /// <summary>
    /// Knows the bundles from the manifest and where their contents come from. The manifest is
    /// JSON: {"bundles": [{"name": "Base", "size": 1024, "version": 1, "resources": ["IconGold", …]}]};
    /// an empty manifest lists no bundle. A resource that no bundle lists is read from the build's
    /// own Resources folder.
    /// </summary>
    public abstract class BundleProvider
    {
        private readonly Dictionary<string, Bundle> _bundles = new Dictionary<string, Bundle>();

        private readonly Dictionary<string, Bundle> _byResource = new Dictionary<string, Bundle>();

        protected BundleProvider(StringBuilder manifest)
        {
            var text = manifest != null ? manifest.ToString() : string.Empty;
            if (string.IsNullOrEmpty(text.Trim()))
            {
                return;
            }

            using (var document = JsonDocument.Parse(text))
            {
                JsonElement bundles;
                if (!document.RootElement.TryGetProperty("bundles", out bundles))
                {
                    return;
                }

                foreach (var item in bundles.EnumerateArray())
                {
                    var resources = new List<string>();
                    JsonElement list;
                    if (item.TryGetProperty("resources", out list))
                    {
                        foreach (var resource in list.EnumerateArray())
                        {
                            resources.Add(resource.GetString());
                        }
                    }

                    JsonElement size, version;
                    var bundle = new Bundle(item.GetProperty("name").GetString(),
                        item.TryGetProperty("size", out size) ? size.GetInt64() : 0,
                        item.TryGetProperty("version", out version) ? version.GetInt32() : 0,
                        resources);

                    _bundles[bundle.Name] = bundle;
                    foreach (var resource in resources)
                    {
                        _byResource[resource] = bundle;
                    }
                }
            }
        }

        public Bundle GetBundle(string name)
        {
            Bundle bundle;
            return name != null && _bundles.TryGetValue(name, out bundle) ? bundle : null;
        }

        public Bundle GetBundleByResourceName(string resourceName)
        {
            Bundle bundle;
            return resourceName != null && _byResource.TryGetValue(resourceName, out bundle) ? bundle : null;
        }

        /// <summary>
        /// Brings the bundle's contents to the device, reporting progress from 0 to 1, then calls
        /// done with true, or with false after setting bundle.ErrorCode.
        /// </summary>
        public abstract void Fetch(Bundle bundle, Action<float> progress, Action<bool> done);

        /// <summary>
        /// Forgets a fetched bundle's contents.
        /// </summary>
        public virtual void Release(Bundle bundle)
        {
        }

        /// <summary>
        /// Reads one resource; bundle is null for a resource of the build's own Resources folder.
        /// </summary>
        public virtual T LoadAsset<T>(Bundle bundle, string name) where T : UnityEngine.Object
        {
            return UnityEngine.Resources.Load<T>(name);
        }
    }
}
