/*
 * Resource icon with a progress bar; SetCapacity and SetValue forward to the bar.
 */
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ResourceProgressElement : MonoBehaviour
    {
        [SerializeField]
        Image _image;
        [SerializeField]
        Text _value;
        [SerializeField]
        ResourceProgresBar _progress;

        public void Init(Sprite sprite)
        {
            _image.sprite = sprite;
        }

        public void SetCapacity(int maxValue)
        {
            // Zero or negative capacity is ignored, so the bar keeps its previous capacity.
            if (maxValue <= 0)
                return;

            _progress.SetCapacity(maxValue);
        }

        public void SetValue(int value, bool animated)
        {
            // The bar's second argument is the negation of animated: true passes false.
            _progress.SetValue(value, !animated);
        }
    }
}
