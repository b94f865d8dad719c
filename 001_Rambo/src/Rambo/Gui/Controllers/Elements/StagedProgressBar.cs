/*
 * Shows a value against a list of stage thresholds. The bar fills over the stage the value falls
 * in, and the text shows the value minus the stage start, out of the stage length.
 * SetCapacityStages has to run before values are drawn, because every range lookup reads the
 * stages. SetValue either jumps straight to the value or starts an animation that Update advances
 * each frame, by duration or by speed. A value outside every stage logs an error and sets an error
 * mode that halts animation. Moving into another stage raises OnStageCapacityChanged with the
 * stage index and its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	// этот класс считаем устаревшим, переносить его и использовать надо с осторожностью, 
	// в идеале заменить на ProgressBar + он позволяет рисовать текущие значения под прогрессбаром, что загромождает юай
	public class StagedProgressBar: MonoBehaviour
	{
		public enum AnimationType { Duration, Speed };

		[SerializeField]
		protected Image _progressImage;
		[SerializeField]
		protected float _animationDuration = 1.0f;
		[SerializeField]
		protected float _animationSpeed = 0.75f;
		[SerializeField]
		protected AnimationType _animationType;
		[SerializeField]
		protected string _textFormat = "{0}";
		[SerializeField]
		protected Text _valueText;

		protected float _currentValue;
		protected float _currentProgress;
		protected float _startValue;
		protected float _endValue;
		protected float _animationStartTime;
		/// <summary>
		/// Ascending thresholds with one extra end appended, so that each adjacent pair forms one
		/// stage.
		/// </summary>
		protected int[] _capacityStages;
		protected Rect _startRect;
		protected bool _isAnimationInProgress;
		protected int _lastStageCapacityIndex;
		protected bool _errorMode;

		public event Action<int, int> OnStageCapacityChanged;

		public void SetValue(int value, bool withAnimation = true)
		{
			if (withAnimation)
			{
				_startValue = _currentValue;
				_endValue = value;
				_animationStartTime = Time.time;
				_isAnimationInProgress = true;
			}
			else
			{
				_currentValue = value;
				CalculateCurrentProgress();
				// In an active hierarchy the redraw is deferred one frame by a coroutine;
				// coroutines cannot start on an inactive object, so there it draws at once.
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(UpdateProgressBarCoroutine());
				}
				else
				{
					UpdateProgressBar();
				}
				_isAnimationInProgress = false;
			}
		}

		public void SetCapacityStages(int[] capacityStages)
		{
			List<int> list = new List<int>(capacityStages);
			// Appends last+1 so a value equal to the final threshold still falls inside a range;
			// e.g. {0,100,250} becomes {0,100,250,251}. An empty array throws here.
			list.Add(list[list.Count - 1] + 1);
			_capacityStages = list.ToArray();

			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(UpdateProgressBarCoroutine());
			}
			else
			{
				UpdateProgressBar();
			}
		}

		public void SetImage(Sprite sprite)
		{
			_progressImage.overrideSprite = sprite;
			// A sprite replaces the image, takes its native size and is shown full; passing null
			// goes back to the progress of the current value.
			if (sprite != null)
			{
				_progressImage.SetNativeSize();
				_startRect = _progressImage.rectTransform.rect;
				_currentProgress = 1.0f;
			}
			else
			{
				CalculateCurrentProgress();
			}
			UpdateProgressBar();
			_startRect = _progressImage.rectTransform.rect;
		}

		protected void Awake()
		{

			if (_progressImage == null)
			{
				return;
			}
			_startRect = _progressImage.rectTransform.rect;
		}

		void OnEnable()
		{
			// Redraws on re-enable only when stages exist, since a lookup without them would enter
			// error mode.
			if (_capacityStages != null && _capacityStages.Length > 0)
			{
				UpdateProgressBar();
			}
		}

		void Update()
		{
			if (_isAnimationInProgress && !_errorMode)
			{
				if (_animationType == AnimationType.Speed)
				{
					float direction;
					if (_endValue > _startValue)
					{
						direction = 1.0f;
					}
					else
					{
						direction = -1.0f;
					}

					// Speed mode advances the fill fraction rather than the value, so each stage
					// takes the same time whatever its length; the value is rebuilt from the
					// current stage and clamped at the target.
					float newProgress = _currentProgress + direction * Time.deltaTime * _animationSpeed;
					int begin, end, index;
					GetCurrentRange(out begin, out end, out index);
					_currentValue = newProgress * (end - begin) + begin;
					if (direction == 1.0f && _currentValue > _endValue)
					{
						_currentValue = _endValue;
					}
					else if (direction == -1.0f && _currentValue < _endValue)
					{
						_currentValue = _endValue;
					}
				}
				else if (_animationType == AnimationType.Duration)
				{
					// Duration mode interpolates from start to end over _animationDuration
					// seconds; Lerp clamps its fraction, so the value lands exactly on the end.
					_currentValue = Mathf.Lerp(_startValue, _endValue, (Time.time - _animationStartTime) / _animationDuration);
				}
				CalculateCurrentProgress();
				UpdateProgressBar();
				// Exact equality is reached because both modes clamp onto _endValue.
				if (_currentValue == _endValue)
				{
					_isAnimationInProgress = false;
				}
			}
		}

		protected void GetCurrentRange(out int begin, out int end, out int index)
		{
			begin = 0;
			end = 0;
			index = 0;
			if (_capacityStages != null)
			{
				// Stage ranges are half-open [begin, end); e.g. with {0,100,250,251}, a value of
				// 100 is stage 1, range 100 to 250.
				for (int i = 1; i < _capacityStages.Length; i++)
				{
					var begin1 = _capacityStages[i - 1];
					var end1 = _capacityStages[i];
					if (begin1 <= _currentValue && _currentValue < end1)
					{
						begin = begin1;
						end = end1;
						index = i- 1;
						return;
					}
				}
			}
			// Reached when no range holds the value or the stages are unset; the out values stay
			// zero.
			Debug.LogError("progress bar value " + _currentValue + " not in range");
			_errorMode = true;
		}

		protected void CalculateCurrentProgress()
		{
			int begin, end, index;
			GetCurrentRange(out begin, out end, out index);
			_currentProgress = (_currentValue - begin) / (end - begin);

			// _lastStageCapacityIndex starts at 0, so staying in the first stage never raises the
			// event.
			if (index != _lastStageCapacityIndex)
			{
				if (OnStageCapacityChanged != null)
				{
					OnStageCapacityChanged(index, end);
				}
				_lastStageCapacityIndex = index;
			}
		}

		protected void UpdateProgressBar()
		{
			if (_progressImage.type == Image.Type.Sliced)
			{
				SlicedUpdate();
			}
			else
			{
				FilledUpdate();
			}
			ShowText();
		}

		protected IEnumerator UpdateProgressBarCoroutine()
		{
			yield return null;
			UpdateProgressBar();
		}

		private void FilledUpdate()
		{
			_progressImage.fillAmount = _currentProgress;
		}

		private void SlicedUpdate()
		{
			// Sliced images scale their width from the captured full rect; other types use
			// fillAmount.
			float width = _startRect.width * _currentProgress;
			_progressImage.rectTransform.sizeDelta = new Vector2(width, _startRect.height);
		}

		protected void ShowText()
		{
			int begin, end, index;
			GetCurrentRange(out begin, out end, out index);
			// E.g. a value of 180 in stage 100–250 passes 80 and 150 to _textFormat; the default
			// format uses only the first.
			SetText(string.Format(_textFormat, Rambo.Utils.Formatter.SplitNumber((long)Mathf.RoundToInt(_currentValue - begin)), end - begin));
		}

		protected void SetText(string text)
		{
			if (_valueText == null)
			{
				return;
			}
			_valueText.text = text;
		}
	}
}
