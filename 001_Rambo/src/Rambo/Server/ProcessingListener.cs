/*
 * Watches how long the server has been quiet. After a tap, it asks for a ping once the ping
 * timeout has passed, and it asks for an app reload once the server timeout has passed. The
 * constructor finds or creates a TapProvider whose taps call GuiClick, and hooks Update into the
 * per-frame updates. ProcessingAction restarts the quiet timer and drops any pending tap. Dispose
 * undoes both hooks and clears the event handlers.
 */
namespace Rambo.Server
{
    using System;
    using Elravan.Common;
    using Rambo.Tutorial;
    using UnityEngine;

    public class ProcessingListener : IDisposable, global::Server.IProcessingListener
    {
        public ProcessingListener(double pingTimeout, double serverTimeout)
        {
            _tapProvider = UnityEngine.Object.FindObjectOfType<TapProvider>();
            if (_tapProvider == null)
            {
                var go = new GameObject("TapProvider"); 
                _tapProvider = go.AddComponent<TapProvider>();
            }
            _tapProvider.SetAction(GuiClick);
            // Both timeouts are scaled by 1000 to match Environment.TickCount milliseconds, so a
            // pingTimeout of 5 becomes 5000.
            _pingTimeout = pingTimeout * 1000;
            _serverTimeout = serverTimeout * 1000;
            _lastServerAction = Environment.TickCount;
            UpdateProvider.Instance.SubscribeUpdate(Update);
        }

        public event Action SendPing;

        public event Action ReloadApp;

        private double _lastServerAction;

        private double _pingTimeout;

        private bool _guiAction;

        private double _serverTimeout;

        public void Dispose()
        {
            if (_tapProvider != null)
            {
                _tapProvider.ClearAction();
            }

            UpdateProvider.Instance.UnSubscribeUpdate(Update);

            SendPing = null;
            ReloadApp = null;
        }

        private TapProvider _tapProvider;

        private void Update()
        {
            // A ping fires at most once per tap. For example, with the last action at 10000 ms, a
            // 5000 ms timeout and a tap at 12000 ms, it fires on the first frame at or after 15000
            // ms.
            if (_guiAction && _lastServerAction + _pingTimeout <= Environment.TickCount)
            {
                _guiAction = false;
                if (SendPing != null)
                {
                    SendPing();
                }
            }

            // No flag guards the reload, so ReloadApp is raised on every frame until
            // ProcessingAction moves the timestamp forward.
            if (_lastServerAction + _serverTimeout <= Environment.TickCount)
            {
                if (ReloadApp != null)
                {
                    ReloadApp();
                }
            }
        }

        /// <summary>
        /// The URL type is not used; any server action counts.
        /// </summary>
        public void ProcessingAction(Elravan.Server.UrlType type)
        {
            _lastServerAction = Environment.TickCount;
            _guiAction = false;
        }

        public void GuiClick()
        {
            _guiAction = true;
        }
    }
}
