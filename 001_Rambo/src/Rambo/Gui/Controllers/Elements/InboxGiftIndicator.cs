/*
 * Wraps a countdown label: Init gives it a time source, SetEndTime shows it with an end time, and
 * HideTimer hides it.
 */
using Elravan.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	public class InboxGiftIndicator : MonoBehaviour
	{
		[SerializeField]
		private CountdownLabel _progressBar;

		public void Init(TimeProvider timeProvider)
		{
			_progressBar.Init(timeProvider);
		}

		public void HideTimer()
		{
			_progressBar.gameObject.SetActive(false);
		}

		public void SetEndTime(long endTime)
		{
			_progressBar.gameObject.SetActive(true);
			_progressBar.SetEndTime(endTime);
		}
	}
}
