using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	/// <summary>
	/// A tooltip with a title and a text, both already localized by the caller.
	/// </summary>
	public class SimpleTooltip : Tooltip
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _text;

		public void Init(string title, string text)
		{
			_title.text = title;
			_text.text = text;
			Show();
		}
	}
}
