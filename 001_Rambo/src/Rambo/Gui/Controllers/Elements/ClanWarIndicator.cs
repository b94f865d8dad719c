using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// The clan war mark of the main screens: it shows either a text (a war invitation) or the
	/// time left until the war ends.
	/// </summary>
	public class ClanWarIndicator : MonoBehaviour
	{
		[SerializeField] private Text _text;
		[SerializeField] private CountdownLabel _countdown;

		public void Init(TimeProvider timeProvider)
		{
			_countdown.Init(timeProvider);
		}

		public void SetText(string text)
		{
			_countdown.gameObject.SetActive(false);
			_text.gameObject.SetActive(true);
			_text.text = text;
		}

		public void SetEndTime(long endTime)
		{
			_text.gameObject.SetActive(false);
			_countdown.gameObject.SetActive(true);
			_countdown.SetEndTime(endTime);
		}
	}
}
