/*
 * Shows a modal UI effect built from an asynchronously loaded prefab. Init turns on the effect
 * camera, opens the modal with its click, close and share handlers, and starts loading. Once the
 * prefab arrives it is instantiated, its controller is handed to the subclass, and the manager
 * starts watching the GUI stack. Close reverses all of this and raises Complete. It can run from a
 * modal click, from the modal itself or from another screen taking the top, and it may happen
 * before loading finishes.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using UnityEngine;
using Object = UnityEngine.Object;


public class UnscaleTimeForShaders : MonoBehaviour
{
    private void Update()
    {
        // Publishes unscaled time to all shaders as a global, scaled down so that 35 s of unscaled
        // time gives 2.0.
        Shader.SetGlobalFloat("_UnscaledTime", Time.unscaledTime / 17.5f);
    }
}

namespace Rambo.Fx
{
    /// <summary>
    /// open chest
    /// </summary>
    public abstract class UiEffectManager<TController> where TController : Component, IUiEffectController
    {
        protected readonly GuiManager _guiManager;
        protected UiEffectModal _modal { get; private set; }
        private IResource<GameObject> _res;
        private TController _controller;

        private Action _complete;
        private bool _closed;

        protected abstract void OnControllerInited(TController controller);

        private bool _modalClickClose = true;

        protected UiEffectManager(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        protected void Init(string prefab)
        {
            CameraManager.Instance.UiEffectCamera.gameObject.SetActive(true);
            _modal = _guiManager.Show<UiEffectModal>(DisplayMode.Default, true);
            // Handlers are wired before loading starts, so the modal can be closed while the
            // prefab is still loading.
            _modal.Init(OnModalClick, Close, OnShareClick);
            _res = ResourceStorage.Instance.Get<GameObject>(prefab);
            _res.GetAsset(OnLoaded);
        }

        protected void InitDrum(string chestDefId, OpenChestResult[] result)
        {
            if (_modal == null)
            {
                Debug.LogError("no UiEffectModal");
                return;
            }

            _modal.InitDrum(chestDefId, result);
        }

        protected virtual void OnShareClick()
        {
        }

        protected void SetModalClickClose(bool close)
        {
            _modalClickClose = close;
        }

        private void OnModalClick()
        {
            if (_controller == null)
            {
                return;
            }

            // A click first lets the controller skip its animation, and only a later click may
            // close. Closing also depends on _modalClickClose.
            if (_controller.SkipAnimation())
            {
                if (_modal != null)
                {
                    _modal.HideDrum();
                }
                return;
            }

            if (_modalClickClose)
            {
                Close();
            }
        }

        private void Close()
        {
            _guiManager.TopChanged -= OnGuiManagerTopChanged;
            // Set before anything else so a prefab that finishes loading afterwards is disposed
            // instead of shown.
            _closed = true;
            if (_controller != null)
            {
                Object.Destroy(_controller.gameObject);
            }
            _guiManager.Close(_modal);
            CameraManager.Instance.UiEffectCamera.gameObject.SetActive(false);

            if (_complete != null)
            {
                _complete();
            }
        }

        private void OnLoaded(GameObject prefab)
        {
            // The load finished after Close, so the handle is released and nothing is
            // instantiated.
            if (_closed)
            {
                _res.Dispose();
                return;
            }

            // Placed far along negative Z at the origin, away from other scene content.
            var goController = Object.Instantiate(prefab, new Vector3(0, 0f, -5000), Quaternion.identity) as GameObject;
            _controller = goController.GetComponent<TController>();
            OnControllerInited(_controller);

            // Subscribed only after loading, so the watch on the top screen starts once the effect
            // exists.
            _guiManager.TopChanged += OnGuiManagerTopChanged;
            _res.Dispose();
        }

        private void OnGuiManagerTopChanged(GuiControllerBase newTop)
        {
            // Any other screen becoming top closes the effect.
            if (newTop != _modal)
            {
                Close();
            }
        }

        public event Action Complete
        {
            add { _complete += value; }
            remove { _complete -= value; }
        }
    }
}
