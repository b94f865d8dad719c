using UnityEngine;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// A canvas of the scene that code reaches by type: the last one awoken is the Instance.
    /// </summary>
    public abstract class CanvasBase<T> : MonoBehaviour where T : CanvasBase<T>
    {
        public static T Instance { get; private set; }

        public Canvas CanvasObject
        {
            get { return GetComponent<Canvas>(); }
        }

        /// <summary>
        /// The canvas area in its own units.
        /// </summary>
        public Rect CanvasRect
        {
            get { return ((RectTransform)transform).rect; }
        }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
