/*
 * Shows one button per page, cloned from a template, and highlights the current page with the
 * selected sprite. Setting TotalPages rebuilds the buttons only when the count changes. Clicking a
 * button sets CurrentPage, which raises Changed and then updates the highlights.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Rambo.Gui.Controllers.Elements
{
    public class PageIndicator : MonoBehaviour
    {
        [SerializeField]
        private HorizontalOrVerticalLayoutGroup _layout;

        [SerializeField]
        private Button _back;

        [SerializeField]
        private Sprite _selected;

        private Button[] _buttons;
        /// <summary>
        /// -1 means no page is selected yet, so setting page 0 first still counts as a change.
        /// </summary>
        private int _currentPage = -1;

        public event Action<int> Changed;

        #region New methods

        public int TotalPages
        {
            get { return _buttons == null ? 0 : _buttons.Length; }
            set
            {
                if (_buttons == null || _buttons.Length != value)
                {
                    Clear();

                    _buttons = new Button[value];
                    for (int i = 0; i < value; i++)
                    {
                        var button = _back.gameObject.InstantiateInParent<Button>(_layout.transform, false);
                        var onClick = new Button.ButtonClickedEvent();
                        // Copied on each iteration, because otherwise every lambda would capture
                        // the same loop variable and see its final value.
                        var indx = i;
                        onClick.AddListener(() => CurrentPage = indx);
                        button.onClick = onClick;
                        _buttons[i] = button;
                    }
                }
            }
        }

        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                // Assigning the same page again raises no event. The loop below reads _buttons, so
                // TotalPages must be set before the page changes.
                if (_currentPage != value)
                {
                    _currentPage = value;
                    if (Changed != null)
                    {
                        Changed(_currentPage);
                    }

                    for (int i = 0; i < _buttons.Length; i++)
                    {
                        // Only the current page gets the selected sprite, and null restores each
                        // other button's own image.
                        _buttons[i].image.overrideSprite = i != _currentPage ? null : _selected;
                    }
                }
            }
        }

        #endregion New methods

        private void Clear()
        {
            if (_buttons != null)
            {
                foreach (Button butt in _buttons)
                {
                    Object.Destroy(butt.gameObject);
                }

                _buttons = null;
            }
        }

        private void OnDestroy()
        {
            // Removes all listeners when the indicator is destroyed.
            Changed = null;
        }
    }
}
