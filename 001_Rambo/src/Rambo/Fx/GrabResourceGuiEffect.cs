/*
 * Fills a floating resource label with an icon, a text and colours chosen by resource type. Init
 * takes the sprite from a sprite map and the colours from a serialized table of per-type entries.
 * It does nothing at all when the value text is null or empty.
 */
using System;
using Rambo.Gui.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx
{
    public class GrabResourceGuiEffect : MonoBehaviour
    {
        // ReSharper disable InconsistentNaming
        [SerializeField] private Image _resourceIcon;
        [SerializeField] private Text _text;
        [SerializeField] private Outline _outline;
        [SerializeField] private ResourceColorEntry[] _colorEntries;
        [SerializeField] private SpritesMap _spritesData;
        // ReSharper restore InconsistentNaming

        public void Init(string resourceType, string value)
        {
            // With no text, the icon and colours also keep their previous values.
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            // Returns null when no color entry matches the resource type, and the color lines
            // below are then skipped.
            var resource = GetResourceColor(resourceType);
            _resourceIcon.sprite = _spritesData.GetSprite(resourceType);
            // Resizes the image to the new sprite's own pixel size.
            _resourceIcon.SetNativeSize();
            _text.text = value;
            if (resource != null)
            {
                _text.color = resource.TextColor;
                _outline.effectColor = resource.OutlineColor;
            }
        }

        /// <summary>
        /// Linear search using string equality, so with duplicate entries for one type the first
        /// entry wins.
        /// </summary>
        private ResourceColorEntry GetResourceColor(string resourceType)
        {
            foreach (var entry in _colorEntries)
            {
                if (entry.ResourceType == resourceType)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// One inspector row pairing a resource type with its text colour and outline colour.
        /// </summary>
        [Serializable]
        internal class ResourceColorEntry
        {
            // ReSharper disable InconsistentNaming
            [SerializeField] private string _resourceType;
            [SerializeField] private Color _textColor;
            [SerializeField] private Color _outlineColor;

            // ReSharper restore InconsistentNaming

            public string ResourceType
            {
                get { return _resourceType; }
            }

            public Color TextColor
            {
                get { return _textColor; }
            }

            public Color OutlineColor
            {
                get { return _outlineColor; }
            }
        }
    }
}
