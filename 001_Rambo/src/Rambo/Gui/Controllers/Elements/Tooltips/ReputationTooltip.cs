using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	/// <summary>
	/// The black market's help on one reputation: its name, the most points that can be held and
	/// what the points are for; title and description come localized from the caller.
	/// </summary>
	public class ReputationTooltip : MonoBehaviour
	{
		[SerializeField]
		Text _title;
		[SerializeField]
		Text _maxValue;
		[SerializeField]
		Text _description;

		public void Init(string title, int maxValue, string description)
		{
			_title.text = title.ToUpper();
			_maxValue.text = Formatter.SplitNumber(maxValue);
			_description.text = description;
		}
	}
}
