/*
 * Base for GUI windows run by GuiManager. The manager injects services through SetEnvironment,
 * Setup places the window's canvas above the current topmost one, and Unity's Start plays the open
 * animation. Opening and closing run through an optional GentleAnimation whose clip indices follow
 * AnimationType; without one, both complete immediately. OnOpened is the hook subclasses get once
 * the window is open, and Close hands the window back to the manager.
 */
using System;
using Rambo.Gui.Canvases;
using Rambo.Utils;
using Elravan.Gui;
using Elravan.Auth;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Rambo.SharedLogic;
using Rambo.Social;


namespace Rambo.Gui
{
	public class GuiController : GuiControllerBase
	{
		/// <summary>
		/// Values double as clip indices: Open is 0 and Close is 1.
		/// </summary>
		enum AnimationType
		{
			Open,
			Close
		};

		public int SortingOrder { get; private set; }
		public bool IsModal { get; set; }

		[SerializeField] protected GentleAnimation _gentleAnimation;
        protected GuiManager _guiManager;
        protected DataCenter _dataCenter;
        protected ISharedLogic _logic;
        protected PaymentManager _payments;
        protected PlayerInfoManager _playerInfoManager;
        protected IAuthManager _authManager;
        protected IDeviceInfoProvider _deviceInfo;

        /// <summary>
        /// _isDialogOpened turns true only after the open animation ends. _closing is set by
        /// AnimateClose and stops a Start that runs later from opening.
        /// </summary>
        protected bool _isDialogOpened = false;
        protected bool _closing = false;

        protected virtual void Start()
        {
            if (_closing)
                return;
            
            // Uses the Inspector reference if set, else one on this object, else the first direct
            // child that has one; if none is found, animation stays off.
            if (_gentleAnimation == null)
            {
                _gentleAnimation = gameObject.GetComponent<GentleAnimation>();
                if (_gentleAnimation == null)
                {
                    foreach (Transform child in gameObject.transform)
                    {
                        if ((_gentleAnimation = child.gameObject.GetComponent<GentleAnimation>()) != null)
                        {
                            break;
                        }
                    }
                }
            }

			// At this quality index the animation is dropped, so the window opens at once.
			if (QualitySettings.GetQualityLevel() == ((int)QualityLevel.Fastest + 1))
			{
				DisableAnimation();
			}
			
			AnimateOpen();
        }
		
		public override void Setup(DisplayMode displayMode)
		{
			base.Setup(displayMode);

            if (_canvas == null)
                return;
			
			// Two above the highest order the manager knows of: a max of 4 gives 6, and with the
			// static canvas at 10 this canvas sorts at 16. Needs SetEnvironment to have run first.
			SortingOrder = _guiManager.GetCurrentMaxSortingOrder() + 2;

			_canvas.overrideSorting = true;
			
			_canvas.sortingOrder = StaticCanvas.Instance.CanvasObject.sortingOrder + SortingOrder;

			// With override sorting this canvas sorts on its own, so it gets its own
			// GraphicRaycaster to receive input.
			gameObject.AddComponent<GraphicRaycaster>();
		}

		public override void AnimateOpen()
		{
			if (_gentleAnimation != null)
			{
				_gentleAnimation.PlayClipByIndex((int)AnimationType.Open, (s) =>
	            {
	                _isDialogOpened = true;
	                OnOpened();
	            });
			}
			else 
			{
				_isDialogOpened = true;
	            OnOpened();
			}
        }

		/// <summary>
		/// Clearing the reference makes AnimateOpen and AnimateClose take their immediate paths.
		/// </summary>
		public void DisableAnimation()
		{
			_gentleAnimation = null;
		}

        protected virtual void OnOpened()
        {
        }

		public override void AnimateClose(Action done)
        {
            // Set before anything else, so Start skips the open animation if it has not run yet.
            _closing = true;

			if (_gentleAnimation != null)
			{
				_gentleAnimation.PlayClipByIndex((int)AnimationType.Close, (s) =>
	            {
	                done();
	            });
			}
			else
			{
				// done must not be null; on this path it runs synchronously.
				done();
			}
        }

        /// <summary>
        /// Must run before Setup or Close, since both use the manager.
        /// </summary>
        public void SetEnvironment(GuiManager guiManager,
                                   DataCenter data,
                                   ISharedLogic logic,
                                   PaymentManager payments,
                                   PlayerInfoManager playerInfoManager,
                                   IAuthManager authManager,
                                   IDeviceInfoProvider deviceInfo)
        {
            _guiManager = guiManager;
            _dataCenter = data;
            _logic = logic;
            _payments = payments;
            _playerInfoManager = playerInfoManager;
            _authManager = authManager;
            _deviceInfo = deviceInfo;
        }
        
        public virtual void Close()
		{
			_guiManager.Close(this);
		}

		public override bool OnAndroidBackButton()
		{
			// Back is not handled for these modes and is reported as unhandled; other windows
			// close and report it as handled.
			if (_displayMode == DisplayMode.AllWindow || _displayMode == DisplayMode.ModalWindow)
			{
				return false;
			}

			Close();
			return true;
		}
	}
}
