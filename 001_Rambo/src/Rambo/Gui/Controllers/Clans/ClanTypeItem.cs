/*
 * Dropdown entry for a clan type that marks selection by showing its image and switching the
 * inherited text between the selected and normal colours set in the inspector.
 */
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanTypeItem : DropdownListItem
    {
        [SerializeField]
        private Color _selectedTextColor;

        [SerializeField]
        private Color _normalTextColor;

        [SerializeField]
        private Image _image;

        public ClanTypeItem()
        {
        }

        public override void Select(bool selected)
        {
            this._image.gameObject.SetActive(selected);
            this._text.color = (!selected ? this._normalTextColor : this._selectedTextColor);
        }
    }
}
