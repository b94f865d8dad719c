/*
 * A paged help dialog for clan wars. Init stores the entries, sets the indicator's page count and
 * subscribes OnPageChanged to the indicator. After that, the Prev and Next buttons only move the
 * indicator's current page, and the page-change handler fills the hints and image from the
 * matching entry. The subscription is removed in OnDestroy.
 */
using Entry = Rambo.Gui.Data.WarHelpEntry;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class WarHelpDialog : GuiController
    {
        [SerializeField] StretchedTitle _title;
        [SerializeField] Button _prevButton;
        [SerializeField] Button _nextButton;
        [SerializeField] Text _topHint;
        [SerializeField] Text _bottonHint;
        [SerializeField] Image _image;
        [SerializeField] PageIndicator _pageIndicator;

        Entry[] _helpEntries;

        internal void Init(Entry[] entries)
        {
            _helpEntries = entries;
            _title.SetText(Locale.TryGet("war_help_dialog_title"), true);
            _pageIndicator.TotalPages = _helpEntries.Length;
            _pageIndicator.Changed += OnPageChanged;

            // The first page is selected only when there is at least one entry.
            if (_helpEntries.Length > 0)
            {
                _pageIndicator.CurrentPage = 0;
            }
        }

        public void OnPrevClicked()
        {
            ChangePage(-1);
        }

        public void OnNextClicked()
        {
            ChangePage(+1);
        }

        /// <summary>
        /// Paging wraps around at both ends. Adding TotalPages first keeps the dividend
        /// non-negative, because C# % keeps the sign of the dividend. With 3 pages, going back from
        /// page 0 gives (3+0-1)%3 = 2, and going forward from page 2 gives (3+2+1)%3 = 0.
        /// </summary>
        void ChangePage(int delta)
        {
            _pageIndicator.CurrentPage = (_pageIndicator.TotalPages + _pageIndicator.CurrentPage + delta) % _pageIndicator.TotalPages;
        }

        void OnPageChanged(int page)
        {
            // Page numbers outside the entry array are ignored, and the current contents stay as
            // they are.
            if (page >= 0 && page < _helpEntries.Length)
            {
                var entry = _helpEntries[page];
                _topHint.text = entry.Hint1;
                // The bottom hint and the image are hidden when the entry has no second hint or no
                // sprite.
                _bottonHint.gameObject.SetActive(!string.IsNullOrEmpty(entry.Hint2));
                _bottonHint.text = entry.Hint2;

                _image.gameObject.SetActive(entry.Sprite != null);
                _image.sprite = entry.Sprite;
                _image.SetNativeSize();
            }
        }

        void OnDestroy()
        {
            _pageIndicator.Changed -= OnPageChanged;
        }
    }
}
