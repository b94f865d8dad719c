/*
 * Builds the game's resource storage during loading. It picks a bundle provider class by the
 * configured loader type and fills that class's constructor arguments by position from config and
 * the manifest task. It then wraps the resulting provider in a ResourceStorage. The
 * LoadManifestTask passed in must have finished before Start runs, because its Manifest is read at
 * that point. On success the storage's bundle error event is hooked to the game state manager and
 * Complete fires; if building the storage throws, ErrorMsg is set and Error fires instead.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Rambo.Resources;
using Elravan.Rambo.Resources.CDN;
using Rambo.Configuration;
using BundleProvider = Elravan.Rambo.Resources.CDN.BundleProvider;
namespace Rambo.Initialization.Tasks
{
    public class InitResourcesTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly LoadManifestTask _manifest;

        /// <summary>
        /// Maps each loader type to the provider class to construct. A loader type missing from
        /// this map makes the lookup in Start throw KeyNotFoundException, and that happens outside
        /// the try block.
        /// </summary>
        private readonly Dictionary<ResourceLoaderType, Type> _resLoaderTypes = new Dictionary<ResourceLoaderType, Type>
        {
            {ResourceLoaderType.Local, typeof(Elravan.Rambo.Resources.Local.BundleProvider)},
            {ResourceLoaderType.Cdn, typeof(BundleProvider)},
            {ResourceLoaderType.Remote, typeof(Elravan.Rambo.Resources.Remote.BundleProvider)}
        };

        public InitResourcesTask(LoadManifestTask manifest)
        {
            _manifest = manifest;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; protected set; }
        public int Weight
        {
            get { return 0; }
        }

        public float Progress
        {
            get { return -1f; }
        }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "IRT"; }
        }

        public ResourceStorage ResourceStorage { get; private set; }

        public void Start()
        {
            // Takes the first constructor that reflection returns. GetConstructors returns them in
            // no guaranteed order, so the choice is only predictable when the provider class has a
            // single public constructor.
            ConstructorInfo constructors =
                _resLoaderTypes[Config.Instance.ResourceLoaderType].GetConstructors()[0];
            // Arguments are filled by position up to the constructor's arity: CDN URL, manifest,
            // thread count, attempts time. A two-parameter constructor gets only the URL and the
            // manifest, and any parameter past the fourth is left null.
            var parameters = new System.Object[constructors.GetParameters().Length];
            if (parameters.Length > 0)
            {
                parameters[0] = Config.Instance.GetUrl(Elravan.Server.UrlType.Cdn);
            }
            if (parameters.Length > 1)
            {
                parameters[1] = _manifest.Manifest;
            }
            if (parameters.Length > 2)
            {
                parameters[2] = Config.Instance.BundleThreadsCount;
            }
            if (parameters.Length > 3)
            {
                parameters[3] = Config.Instance.BundleAttemptsTime;
            }

            // The "as" cast yields null if the type is not a Elravan.Resources.BundleProvider,
            // and that null is passed to ResourceStorage.
            var provider = constructors.Invoke(parameters) as Elravan.Resources.BundleProvider;
            // Only the ResourceStorage construction is guarded; an exception from the reflective
            // Invoke above is not caught here.
            try
            {
                ResourceStorage = new ResourceStorage(provider);
            }
            catch (Exception e)
            {
                ErrorMsg = "Cant create resource storage. " + e.Message;
                if (Error != null)
                {
                    Error(this);
                }
                // Returning here keeps the event subscription and Complete from running when there
                // is no storage.
                return;
            }

            // Uses the static ResourceStorage.Instance rather than the property just assigned;
            // each call to Start adds another subscription.
            ResourceStorage.Instance.BundleLoadError += GameStateManager.OnBundleLoadingError;

            UnityEngine.Debug.Log("Main systems initialized " + Config.Instance.ResourceLoaderType);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        /// <summary>
        /// Nothing to cancel, because Start runs to completion synchronously.
        /// </summary>
        public void Stop()
        {
        }
    }
}
