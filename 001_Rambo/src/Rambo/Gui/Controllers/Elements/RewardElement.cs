/*
 * Shows a reward as an icon and an amount. The four Init overloads differ in how the icon is
 * supplied (a sprite, a resource id looked up in storage, or none) and in how the number is
 * formatted; only the first also resizes and scales the icon and takes a custom formatter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Rambo.Utils;
using Elravan.Common.Resources;
using Elravan.Resources;


namespace Rambo.Gui.Controllers.Elements
{
    public class RewardElement : MonoBehaviour
    {
        [SerializeField]
        Image _icon;
        [SerializeField]
        Text _value;

        public void Init(Sprite sprite, int value, float scale, Func<long, string> formatter)
        {
            UpdateIcon(sprite);
            _icon.SetNativeSize();
            _icon.transform.localScale = Vector3.one * scale;
            _value.text = formatter(value);
        }

        public void Init(Sprite sprite, int value)
        {
            UpdateIcon(sprite);
            _value.text = Formatter.SplitNumber(value);
        }

        public void Init(string sprite, int value)
        {
            // The resource handle is disposed at the end of the using block, right after its
            // sprite is assigned to the image.
            using(var resource = ResourceStorage.Instance.Get<Sprite>(sprite))
            {
                UpdateIcon(resource.Asset);
            }
            _value.text = Formatter.SplitNumber(value);
        }

        /// <summary>
        /// Only the text changes; the icon keeps its previous sprite.
        /// </summary>
        public void Init(int value)
        {
            _value.text = Formatter.SplitNumber(value);
        }

        void UpdateIcon(Sprite sprite)
        {
            _icon.sprite = sprite;
        }
    }
}
