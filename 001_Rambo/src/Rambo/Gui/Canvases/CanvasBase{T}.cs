using UnityEngine;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// A canvas of the scene that code reaches by type: the last one awoken is the Instance.
    /// </summary>
    public abstract class CanvasBase<T> : CanvasBase where T : CanvasBase<T>
    {
        public static T Instance { get; private set; }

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
