/*
 * Initializes the CameraManager singleton and activates the local-island camera, completing
 * synchronously or raising Error when no instance exists.
 */
using System;
using Elravan.Common;
using Rambo.Common;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class InitCameraTask : ITask<ILoadingTask>, ILoadingTask
    {
        private CameraManager _cameraManager;
        
        public InitCameraTask()
        {
              
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        public int Weight { get { return 0; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get { return "IC"; } }

        public void Start()
        {
            // The message is set first so it is already in place if Error is raised below; it also
            // stays set after success.
            ErrorMsg = "Can't Init Camera";
            _cameraManager = CameraManager.Instance;
            if (_cameraManager == null)
            {
                Debug.LogError( "CameraManager.Instance is null in InitCameraTask Start" );
                if (Error != null)
                    Error(this);
                return;
            }
            
            
            // The manager is initialized before a camera is chosen.
            _cameraManager.Initialize();
            _cameraManager.SetActiveCamera(CameraType.LocalIsland);
            
            if (Complete != null)
                Complete(this);
        }

        public void Stop()
        {
            // Stop only drops the reference; the manager itself is left as it is.
            _cameraManager = null;
        }
    }
}
