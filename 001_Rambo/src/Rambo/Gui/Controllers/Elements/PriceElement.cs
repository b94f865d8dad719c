/*
 * Shows a cost as an icon plus a value label, coloured to show whether the player can afford it.
 * The numeric Init formats the value with digit grouping and picks normal or locked colours; the
 * string Init always uses the normal style.
 */
using UnityEngine;
using UnityEngine.UI;

using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements
{
    public class PriceElement : MonoBehaviour
    {
        [SerializeField]
        Image _icon;

        [SerializeField]
        Text _valueLabel;

        [SerializeField]
        Color _costNormalColor;

        [SerializeField]
        Color _costLockedColor;

        [SerializeField]
        Color _costNormalOutlineColor;

        [SerializeField]
        Color _costLockedOutlineColor;

        [SerializeField]
        float _iconScale = 1f;


        public void Init(Sprite icon, int value, bool notEnoughResources)
        {
            // When resources are short, the text takes the locked colour and its outline is
            // switched off, while the icon outline takes the locked outline colour.
            SetText(Formatter.SplitNumber(value), notEnoughResources ? _costLockedColor : _costNormalColor, !notEnoughResources);
            SetIcon(icon, notEnoughResources ? _costLockedOutlineColor : _costNormalOutlineColor);
        }

        public void Init(Sprite icon, string value)
        {
            SetIcon(icon, _costNormalOutlineColor);
            SetText(value, _costNormalColor, true);
        }

        void SetText(string text, Color textColor, bool enableOutline)
        {
            _valueLabel.text = text;
            _valueLabel.color = textColor;

            var outline = _valueLabel.GetComponent<Outline>();
            if (outline != null)
                outline.enabled = enableOutline;
        }

        void SetIcon(Sprite icon, Color outlineColor)
        {
            if (_icon == null)
                return;

            _icon.sprite = icon;
            _icon.SetNativeSize();
            // Native size is applied first and then the inspector scale, so the icon ends up at
            // the sprite size times _iconScale.
            _icon.transform.localScale = Vector3.one * _iconScale;

            var iconOutline = _icon.GetComponent<Outline>();
            if (iconOutline != null)
            {
                iconOutline.effectColor = outlineColor;
                // An outline colour with zero alpha disables the outline instead of drawing an
                // invisible one.
                iconOutline.enabled = outlineColor.a > 0f;
            }
        }
    }
}
