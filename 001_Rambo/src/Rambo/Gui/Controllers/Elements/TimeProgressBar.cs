/*
 * Counts a timer down on a ProgressBar. StartTick stores the total and already elapsed
 * milliseconds along with the current game time. Every frame and on enable, elapsed time is
 * rebuilt from the game time since then and clamped to the total. Recalculate shows the remaining
 * time and fills the bar by the elapsed share.
 */
using Elravan.Locale;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class TimeProgressBar : ProgressBar, ITimeProgressBar
	{
		[SerializeField]
		CanvasGroup _canvasGroup;
		[SerializeField]
		SpritesMap _spritesMap;

		long _initialElapsedTime;
		float _lastUpdateTime;
		float _startSyncTime;
		long _totalTime;
		int _startPauseTick = 0;

		public void StartTick(long totalTime, long elapsed)
		{
			_totalTime = totalTime;
			_initialElapsedTime = elapsed;
			_startSyncTime = Time.time;
			SetCapacity(totalTime);
			UpdateProgress();
		}

		void UpdateProgress()
		{
			// Time.time is in scaled game seconds, converted here to milliseconds; e.g. 2000
			// elapsed at start plus 1.5 s later gives 3500.
			long currentElapsedTime = _initialElapsedTime + (long)((Time.time - _startSyncTime) * 1000);

			long currentElapsedTimeClamped = (long)Mathf.Clamp(currentElapsedTime, 0, _totalTime);

			SetValue(currentElapsedTimeClamped, false);
		}

		public void SetIcon(string iconKey)
		{
			var sprite = _spritesMap.GetSprite(iconKey);
			// A mapped sprite is applied at native size; otherwise the key is loaded from the
			// resource storage and the current size is kept.
			if (sprite != null)
			{
				_valueImage.sprite = _spritesMap.GetSprite(iconKey);
				_valueImage.SetNativeSize();
			}
			else
			{
				_valueImage.sprite = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(iconKey).Asset;
			}
		}

		protected override void Recalculate(bool immediate)
		{
			// Rounds the remaining time up to a whole second, so 2300 ms left shows as 3000 and
			// the display reads zero only when time is up.
			var timeToDisplay = (long)Mathf.CeilToInt((_capacity - _currentValue) / 1000.0f) * 1000;
			if (Locale.IsInited)
			{
				_valueText.text = string.Format(_format, Converter.MsToFormatedString(timeToDisplay, false, false));
			}

			if (_capacity == 0)
			{
				_progress = 0;
			}
			else
			{
				_progress = Mathf.Clamp(0, (float)_currentValue / _capacity, 1);
			}
			if (_progressBar != null)
			{
				if (_progressBar.type == Image.Type.Sliced)
				{
					_progressBar.rectTransform.sizeDelta = new Vector2(_startRect.width * _progress, _startRect.height);
				}
				else
				{
					_progressBar.fillAmount = _progress;
				}
			}
		}

		void Update()
		{
			UpdateProgress();
		}

		private void OnEnable()
		{
			UpdateProgress();
		}

		private void OnApplicationPause(bool pause)
		{
			if (pause)
			{
				// The tick count at pause is kept. On resume, the wall-clock milliseconds since
				// then, scaled by timeScale, are added to the elapsed base with the game time
				// counted so far, and the sync point restarts at the current game time.
				_startPauseTick = Environment.TickCount;
			}
			else
			{
				var passed = (int)((Environment.TickCount - _startPauseTick) * Time.timeScale);
				_initialElapsedTime += (long)((Time.time - _startSyncTime) * 1000) + passed;
				_startSyncTime = Time.time;
			}
		}
	}
}
