using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	/// <summary>
	/// The tooltip of a resource: its production rate, tribute rate, amount out of the storage
	/// capacity and the part protected from raids. A value of -1 hides its line.
	/// </summary>
	public class ResourceTooltip : Tooltip
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _rate;
		[SerializeField]
		private Text _tributeRate;
		[SerializeField]
		private Text _amount;
		[SerializeField]
		private Text _protected;

		public void Init(string resourceType, int rate, int tributeRate, int value, int capacity, int protectedValue)
		{
			_title.text = Locale.TryGet(resourceType);
			SetLine(_rate, rate, Formatter.SplitNumber(rate));
			SetLine(_tributeRate, tributeRate, Formatter.SplitNumber(tributeRate));
			SetLine(_amount, value, Formatter.SplitNumber(value) + " / " + Formatter.SplitNumber(capacity));
			SetLine(_protected, protectedValue, Formatter.SplitNumber(protectedValue));
			Show();
		}

		private static void SetLine(Text line, int value, string text)
		{
			line.gameObject.SetActive(value != -1);
			line.text = text;
		}
	}
}
