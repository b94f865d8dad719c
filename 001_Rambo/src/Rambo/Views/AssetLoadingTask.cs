using System;
using Elravan.Common;
using Elravan.Common.Resources;
using Object = UnityEngine.Object;

namespace Rambo.Views
{
    /// <summary>
    /// Waits for one resource of the storage; Asset holds it once Complete is called. A resource
    /// that loads as null ends the task with Error.
    /// </summary>
    public class AssetLoadingTask : ITask<AssetLoadingTask>
    {
        private IResource<Object> _resource;

        public Action<AssetLoadingTask> Complete { get; set; }
        public Action<AssetLoadingTask> Error { get; set; }

        public int Priority { get; private set; }

        public Object Asset { get; private set; }

        public AssetLoadingTask(IResource<Object> resource)
        {
            _resource = resource;
        }

        public void Start()
        {
            _resource.GetAsset(OnAssetLoaded);
        }

        /// <summary>
        /// Releases the resource; a load still running no longer reports.
        /// </summary>
        public void Stop()
        {
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }

        private void OnAssetLoaded(Object asset)
        {
            if (_resource == null)
                return;

            Asset = asset;
            if (asset != null)
            {
                if (Complete != null)
                    Complete.Invoke(this);
            }
            else if (Error != null)
            {
                Error.Invoke(this);
            }
        }
    }
}
