/*
 * Base for one clickable logo option in a carousel: it keeps its data item, shows a selection
 * marker and raises Select when it becomes selected, which is how a selectable group learns of the
 * choice.
 */
using Rambo.Gui;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public abstract class LogoPartElement<T> : MonoBehaviour, ISelectable, ICarouselItem<T>
    {
        [SerializeField]
        protected Image _image;

        [SerializeField]
        protected Image _selectedObject;

        private bool _selected;

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Select fires only on a false-to-true change. Setting true on an item that is
                // already selected just refreshes the marker, and deselecting never fires the
                // event.
                var oldSelected = _selected;
                _selected = value;
                _selectedObject.gameObject.SetActive(_selected);

                if (!oldSelected && _selected && Select != null)
                {
                    Select(this);
                }
            }
        }

        public RectTransform Rect
        {
            get
            {
                return transform as RectTransform;
            }
        }

        public T Data { get; private set; }

        public virtual void Init(T item)
        {
            Data = item;
        }

        /// <summary>
        /// Does nothing here; subclasses override it to reset their visuals.
        /// </summary>
        public virtual void Clear()
        {
        }

        public event Action<ISelectable> Select;

        public void Destroy()
        {
        }

        /// <summary>
        /// Clicking goes through the Selected setter, so the same event path runs as for selection
        /// made in code.
        /// </summary>
        public void OnClicked()
        {
            Selected = true;
        }
    }
}
