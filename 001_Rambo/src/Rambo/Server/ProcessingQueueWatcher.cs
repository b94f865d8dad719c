using Elravan.Server;
using Rambo.Gui;
using UnityEngine;

namespace Rambo.Server
{
    /// <summary>
    /// Sits on the scene's "Core" object. While the processing queue switches the room to another
    /// map, no command can run, so input is held under the connecting overlay until the switch
    /// answers or fails.
    /// </summary>
    public class ProcessingQueueWatcher : MonoBehaviour
    {
        private ProcessingQueue _processingQueue;
        private GuiManager _guiManager;
        private bool _overlayShown;

        public void Init(ProcessingQueue processingQueue, GuiManager guiManager)
        {
            Uninit();

            _processingQueue = processingQueue;
            _guiManager = guiManager;

            _processingQueue.SwitchRoomTaskStarted += OnSwitchStarted;
            _processingQueue.SwitchRoomTaskComplete += OnSwitchEnded;
            _processingQueue.ProcessingTaskError += OnSwitchEnded;
        }

        private void OnSwitchStarted(IProcessingTask task)
        {
            if (!_overlayShown)
            {
                _overlayShown = true;
                BlockingOverlay.ShowConnecting(_guiManager);
            }
        }

        private void OnSwitchEnded(IProcessingTask task)
        {
            if (_overlayShown)
            {
                _overlayShown = false;
                BlockingOverlay.Hide(_guiManager, false);
            }
        }

        private void Uninit()
        {
            if (_processingQueue != null)
            {
                _processingQueue.SwitchRoomTaskStarted -= OnSwitchStarted;
                _processingQueue.SwitchRoomTaskComplete -= OnSwitchEnded;
                _processingQueue.ProcessingTaskError -= OnSwitchEnded;
                _processingQueue = null;
            }
        }

        private void OnDestroy()
        {
            Uninit();
        }
    }
}
