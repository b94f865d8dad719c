/*
 * Market dialog tab that passes a count on to its stretching counter badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class ScreenMarketTab : DialogTab
	{
		[SerializeField]
		Image _icon;
		[SerializeField]
		StretchCounter _counter;

		public void SetCounterValue(int value)
		{
			_counter.SetValue(value);
		}
	}
}
