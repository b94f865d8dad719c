namespace Elravan.Gui
{
    using System;
    using UnityEngine;

    /// <summary>
    /// The component at the root of each window's prefab. GuiManagerBase calls Setup when it shows
    /// the window, AnimateClose and then Dispose when it closes it.
    /// </summary>
    public class GuiControllerBase : MonoBehaviour
    {
        protected Canvas _canvas;

        protected DisplayMode _displayMode;

        public DisplayMode DisplayMode
        {
            get { return _displayMode; }
        }

        public virtual void Setup(DisplayMode displayMode)
        {
            _displayMode = displayMode;
            _canvas = GetComponent<Canvas>();
        }

        public virtual void AnimateOpen()
        {
        }

        /// <summary>
        /// Calls done once the window may be destroyed.
        /// </summary>
        public virtual void AnimateClose(Action done)
        {
            done();
        }

        /// <summary>
        /// True when the window handled the back button.
        /// </summary>
        public virtual bool OnAndroidBackButton()
        {
            return false;
        }

        /// <summary>
        /// True when the window is drawn in a canvas of its own.
        /// </summary>
        public virtual bool InOwnCanvas()
        {
            return _canvas != null;
        }

        /// <summary>
        /// Drops the window's references before it is destroyed.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
