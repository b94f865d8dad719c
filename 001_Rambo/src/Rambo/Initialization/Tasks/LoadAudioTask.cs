/*
 * Loads one audio bundle through RamboAudioBundleLoader and fires Complete when the loader calls
 * back. There is no error path, and Stop does not cancel the load, so Complete can still fire
 * after Stop.
 */
using System;
using Elravan.Common;
using Elravan.Audio;

namespace Rambo.Initialization.Tasks
{

    #region LoadAudioTask

    public class LoadAudioTask : ITask<ILoadingTask>, ILoadingTask
    {
        private RamboAudioBundleLoader.Bundle _bundle;
        public LoadAudioTask(RamboAudioBundleLoader.Bundle bundle)
        {
            _bundle = bundle;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight{ get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LAT"; }
        }

        public void Start()
        {
            // The anonymous delegate ignores any arguments the loader passes back.
            RamboAudioBundleLoader.Instance.Load(_bundle, delegate
            {
                OnAudioLoaded();
            });
        }

        public void Stop()
        {

        }

        private void OnAudioLoaded()
        {
            if (Complete != null) 
            {
                Complete (this);
            }
        }

    }

    #endregion
}
