/*
 * Widens a counter's backing according to how many characters its value has, with one serialized
 * width per length and the last width for anything longer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class StretchCounter : Counter
	{
		[SerializeField]
		protected RectTransform _counterBack;
		[SerializeField]
		protected int[] _stretchValues = new int[] { 38, 46, 54 };

		public override void SetValue(int value)
		{
			base.SetValue(value);
			int length = value.ToString().Length;
			if (_stretchValues.Length == 0)
			{
				return;
			}
			// E.g. with the default widths, 7 gets 38, 42 gets 46 and 12345 gets 54.
			int width = _stretchValues.Length >= length ? _stretchValues[length - 1] : _stretchValues[_stretchValues.Length - 1];
			_counterBack.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		}
	}
}
