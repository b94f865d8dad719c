/*
 * Sets a title's text, upper-cased by default, and sizes the background to the text's preferred
 * width plus its horizontal insets, kept between the minimum and maximum widths.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class StretchedTitle: MonoBehaviour
	{
		[SerializeField]
		Image _back;
		[SerializeField]
		Text _title;
		[SerializeField]
		int _minWidth;
		[SerializeField]
		int _maxWidth = 776;

		public void SetText(string text, bool useUpperCase = true)
		{
			_title.text = useUpperCase ? text.ToUpperInvariant() : text;
			float width = Mathf.Max(_title.preferredWidth + _title.rectTransform.offsetMin.x - _title.rectTransform.offsetMax.x, _minWidth);
			if (width > _maxWidth) width = _maxWidth;
			_back.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		}
	}
}
