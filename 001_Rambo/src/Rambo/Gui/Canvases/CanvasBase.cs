using UnityEngine;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// What every canvas of the scene gives, whatever its type: found as a parent of a GUI element
    /// (GetComponentInParent), it sizes and places that element.
    /// </summary>
    public abstract class CanvasBase : MonoBehaviour
    {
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
    }
}
