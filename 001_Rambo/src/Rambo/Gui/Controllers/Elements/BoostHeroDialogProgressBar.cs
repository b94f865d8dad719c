/*
 * Draws a level progress bar with two segments: a current-value mask and an added-value mask
 * covering the gain up to a new value, both within the level bracket taken from the thresholds
 * passed to Init. SetValue finds the levels of the current, new and previous new values, raises
 * OnLevelChanged when the new value's level moves, and sizes the masks in pixels against
 * _sizeRect's width. SetValueAnimated lerps both values over time in a coroutine that calls
 * SetValue every frame. Init must come before SetValue, which reads the thresholds.
 */
using System;
using System.Collections;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers.Elements
{
	public class BoostHeroDialogProgressBar : MonoBehaviour
	{

		[SerializeField] private RectTransform _currentValueMask;

		[SerializeField] private RectTransform _addedValueMask;

		[SerializeField] private RectTransform _addedValueInner;
		
		[SerializeField]
		private RectTransform _sizeRect;

		[SerializeField] private Text _valueText;

		[SerializeField] private String _textFormat;

		private int[] _levels;

		/// <summary>
		/// The -1 sentinels stop the first SetValue after Init from being skipped as unchanged, and
		/// make the previous level start at -1.
		/// </summary>
		private float _currentValue = -1;
		private float _newValue = -1;

		public Action<int> OnLevelChanged;

		private IEnumerator _animationCoroutine;

		public void Init(int[] levels)
		{
			_currentValue = -1;
			_newValue = -1;
			_levels = levels;
		}
		
		/// <summary>
		/// Returns the fraction of value inside [lower, upper]: lower 100, upper 200 and value 150
		/// give 0.5. A zero-width bracket, as on the last level, counts as full (1).
		/// </summary>
		float CalculatePercent(float lower, float upper, float value)
		{
			var totalProgress = upper - lower;
			if (totalProgress == 0f)
				return 1f;
			
			return (value - lower) / totalProgress;
		}

		public void SetValue(float currentValue, float newValue, float? totalProgress = null)
		{
			// Values approximately equal to the displayed ones are ignored, with no redraw and no
			// level event.
			if (Mathf.Approximately(_currentValue, currentValue) && Mathf.Approximately(_newValue, newValue))
				return;

			var newValueBackup = _newValue;
			var levelBackup = -1;

			_currentValue = currentValue;
			_newValue = newValue;

			var currentLevel = -1;
			var currentLevelLower = -1;
			var currentLevelUpper = -1;

			var newLevel = -1;
			var newLevelLower = -1;
			var newLevelUpper = -1;

			// The loop keeps the last threshold not above each value, so the thresholds are read
			// as ascending.
			for (int index = 0; index < _levels.Length; index++)
			{
				var value = _levels[index];
				if (currentValue >= value)
				{
					currentLevel = index;
					currentLevelLower = value;
					// On the last level upper equals lower, so that bracket always shows full.
					currentLevelUpper = index >= _levels.Length - 1 ? value : _levels[index + 1];
				}

				if (newValue >= value)
				{
					newLevel = index;
					newLevelLower = value;
					newLevelUpper = index >= _levels.Length - 1 ? value : _levels[index + 1];
				}
				
				// The level of the previously shown new value is tracked only to detect a level
				// change.
				if (newValueBackup >= value)
				{
					levelBackup = index;
				}
			}

			if (levelBackup != newLevel)
			{
				// The reported level can be -1 when the new value is below the first threshold.
				if (OnLevelChanged != null)
					OnLevelChanged(newLevel);
			}

			var rectTransformWidth = _sizeRect.rect.width;

			var sameLevel = currentLevel == newLevel;
			float offsetMin;
			float width;

			if (!totalProgress.HasValue)
			{
				if (sameLevel)
				{
					_currentValueMask.gameObject.SetActive(true);
					// Within one level the current mask fills to the current fraction and the
					// added mask starts there. With levels 0, 100 and 200, current 120 and new
					// 150: the current mask reaches 20%, and the added width is the fraction of
					// 130 in 100–200, that is 30%.
					var percent =
						rectTransformWidth *
						CalculatePercent(currentLevelLower, currentLevelUpper, currentValue);
					_currentValueMask.offsetMax = new Vector2(percent,
						_currentValueMask.offsetMax.y);

					offsetMin = percent;
					width = rectTransformWidth *
							CalculatePercent(newLevelLower, newLevelUpper,
								newLevelLower + newValue - currentValue);
				}
				else
				{
					// When the new value lies in another level, the current mask is hidden and the
					// added segment runs from 0 to the new value's fraction in its level.
					_currentValueMask.gameObject.SetActive(false);
					offsetMin = 0;
					width = rectTransformWidth *
							CalculatePercent(newLevelLower, newLevelUpper, newValue);
				}

				_addedValueMask.offsetMin = new Vector2(offsetMin, _addedValueMask.offsetMin.y);
				_addedValueMask.offsetMax = new Vector2(offsetMin + width, _addedValueMask.offsetMax.y);
				// The inner content is shifted left by the mask offset so it stays aligned with
				// the bar's left edge while the mask moves.
				_addedValueInner.anchoredPosition = new Vector2(-offsetMin, _addedValueInner.anchoredPosition.y);
			}
			else
			{
				_currentValueMask.gameObject.SetActive(true);

				// With an explicit progress, the current mask fills to that fraction and the added
				// mask runs from there to the full width.
				var percent = rectTransformWidth * totalProgress.Value;
				_currentValueMask.offsetMax = new Vector2(percent, _currentValueMask.offsetMax.y);

				offsetMin = percent;
				width = rectTransformWidth * totalProgress.Value;

				_addedValueMask.offsetMin = new Vector2(offsetMin, _addedValueMask.offsetMin.y);
				_addedValueMask.offsetMax = new Vector2(rectTransformWidth, _addedValueMask.offsetMax.y);
				_addedValueInner.anchoredPosition = new Vector2(-offsetMin, _addedValueInner.anchoredPosition.y);
			}

			// The text shows the new value and its level's upper bound, both grouped by
			// Formatter.SplitNumber, so _textFormat uses placeholders {0} and {1}.
			if (_valueText != null)
				_valueText.text = string.Format(_textFormat, Formatter.SplitNumber(Convert.ToInt64(newValue)),
					Formatter.SplitNumber(newLevelUpper));
		}

		public void SetValueAnimated(int currentValue, int newValue, float time, bool useTotalProgress = false)
		{
			// Coroutines cannot start on an inactive object, so the final values are applied at
			// once.
			if (!gameObject.activeInHierarchy)
			{
				SetValue(currentValue, newValue);
				return;
			}

			// Any running animation is stopped so only one drives the bar.
			if (_animationCoroutine != null)
			{
				StopCoroutine(_animationCoroutine);
			}

			_animationCoroutine = AnimationCoroutine(currentValue, newValue, time, useTotalProgress);
			StartCoroutine(_animationCoroutine);
		}

		IEnumerator AnimationCoroutine(int targetCurrentValue, int targetNewValue, float time,
			bool useTotalProgress = false)
		{
			float timePass = 0;
			float progress = 0;

			// The animation starts from the values last drawn, so an interrupted animation carries
			// on from where it stopped.
			var startCurrentValue = _currentValue;
			var startNewValue = _newValue;

			// Mathf.Lerp clamps its factor, so the last pass, with progress just above 1, draws
			// exactly the target values.
			while (progress <= 1f)
			{
				progress = timePass / time;

				var currentValue = Mathf.Lerp(startCurrentValue, targetCurrentValue, progress);
				var newValue = Mathf.Lerp(startNewValue, targetNewValue, progress);
				
				if (useTotalProgress)
				{
					SetValue(currentValue, newValue, progress);
				}
				else
				{
					SetValue(currentValue, newValue);
				}

				yield return null;

				timePass += Time.deltaTime;
			}

			_animationCoroutine = null;
		}
	}
}
