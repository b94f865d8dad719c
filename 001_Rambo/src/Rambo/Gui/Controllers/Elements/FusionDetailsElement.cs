/*
 * Shows a label next to a star bar and mirrors the layout for right-to-left locales. RtlReverse
 * moves the stars first, right-aligns the label and fixes widths and padding. The stars are then
 * initialized with the anchor that matches the text direction.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class FusionDetailsElement : MonoBehaviour
    {
        [SerializeField] private Text _label;
        [SerializeField] private HeroStarsProgressBar _stars;
        [SerializeField] private Vector2 _starImageSize;

        public void Init(string label, int counter, int max)
        {
            RtlReverse();
            _label.text =  label;
            _stars.Init(counter, Locale.Current.RTL ?  TextAnchor.MiddleRight : TextAnchor.MiddleLeft, _starImageSize);
        }

        private void RtlReverse()
        {
            // Left-to-right locales keep the prefab's own layout unchanged.
            if (!Locale.Current.RTL)
                return;
            GetComponent<HorizontalLayoutGroup>().padding.right = 25;
            // Making the stars the first sibling places them at the left of the horizontal layout,
            // so the right-aligned label ends up on the right.
            _stars.transform.SetAsFirstSibling();
            _label.GetComponent<LayoutElement>().flexibleWidth = 1f;
            _label.alignment = TextAnchor.MiddleRight;
            _stars.GetComponent<LayoutElement>().preferredWidth = 300f;
                
        }
    }
}
