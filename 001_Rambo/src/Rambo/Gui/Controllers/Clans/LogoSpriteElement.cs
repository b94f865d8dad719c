/*
 * Logo option that shows a sprite looked up by name and scaled uniformly. SetEnvironment must come
 * before Init; otherwise Init leaves the image's sprite untouched.
 */
using Rambo.Gui;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class LogoSpriteElement : LogoPartElement<string>
    {
        private Func<string, Sprite> _spritesMapHandler;
        private Vector3 _scale;

        public void SetEnvironment(Func<string, Sprite> spritesMapHandler, float scale)
        {
            _spritesMapHandler = spritesMapHandler;
            // A scale of 0.5 becomes (0.5, 0.5, 0.5).
            _scale = Vector3.one * scale;
        }

        public override void Init(string sprite)
        {
            base.Init(sprite);

            if (_spritesMapHandler != null)
            {
                _image.sprite = _spritesMapHandler(sprite);
                // The image is first sized to the sprite's own pixel size, and the scale then
                // enlarges or shrinks it.
                _image.SetNativeSize();
                _image.transform.localScale = _scale;
            }

            // The selection marker takes the element's LayoutElement minimum size, independent of
            // the sprite's size.
            _selectedObject.rectTransform.sizeDelta = new Vector2(
                GetComponent<LayoutElement>().minWidth,
                GetComponent<LayoutElement>().minHeight
                );
        }

        private void OnDestroy()
        {
            _spritesMapHandler = null;
        }

        public override void Clear()
        {
            // Only the marker is hidden; the Selected state itself is left unchanged.
            _selectedObject.gameObject.SetActive(false);
        }
    }
}
