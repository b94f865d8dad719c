/*
 * Icon-and-label widget: Init sets the sprite and the text for one resource amount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ResourceElement : MonoBehaviour
    {
        [SerializeField]
        Image _image;
        [SerializeField]
        Text _text;

        public void Init(Sprite sprite, string text)
        {
            _image.sprite = sprite;
            _text.text = text;
        }
    }
}
