/*
 * Fills a level tooltip with a localized level title and the current and next-level experience
 * formatted by Formatter.SplitNumber, then shows it.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	public class LevelTooltip : Tooltip
	{
		[UnityEngine.SerializeField]
		private Text _title;

		[UnityEngine.SerializeField]
		private Text _label;

		[UnityEngine.SerializeField]
		private Text _currentExp;

		[UnityEngine.SerializeField]
		private Text _nextLevelExp;

		[UnityEngine.SerializeField]
		private Text _description;

		public void Init(int level, int exp, int nextLevelExp)
		{
			// The localized string is a format pattern that takes the level as its only argument.
			_title.text = string.Format(Locale.TryGet("formated_level"), level);
			_currentExp.text = Formatter.SplitNumber(exp);
			_nextLevelExp.text = "/ " + Formatter.SplitNumber(nextLevelExp);
			Show();
		}
	}
}
