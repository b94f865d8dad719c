/*
 * Shows a countdown in a UI Text. Init supplies the time source and SetEndTime the end time; each
 * frame then writes the remaining time, clamped at zero, through the format string.
 */
using Elravan.Common;
using System;
using UnityEngine;

namespace Rambo.Gui
{
	[RequireComponent(typeof(UnityEngine.UI.Text))]
	class CountdownLabel : MonoBehaviour
	{
		[SerializeField] UnityEngine.UI.Text _text;
		[SerializeField] string _format = "{0}";
		TimeProvider _timeProvider = null;
		long _endTime = 0;

		public void Init(TimeProvider timeProvider)
		{
			_timeProvider = timeProvider;
		}

		public void SetEndTime(long endTime)
		{
			_endTime = endTime;
			Update();
		}

		public void SetEndTime(double endTime)
		{
			SetEndTime((long)endTime);
		}

		void Update()
		{
			// Nothing is drawn until the locale is ready and Init has run, so the refresh in
			// SetEndTime is skipped before then.
			if (!Elravan.Locale.Locale.IsInited || _timeProvider == null)
				return;

			long timeLeft = _endTime - _timeProvider.GetTime();
			if (timeLeft < 0)
				timeLeft = 0;

            _text.text = string.Format(_format, Utils.Converter.MsToFormatedString(timeLeft, false, false));
        }
	}
}
