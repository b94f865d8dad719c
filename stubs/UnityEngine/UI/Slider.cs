// Stand-in for Unity's UnityEngine.UI.Slider: a clamped value set by code or by dragging along its rect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float _value;
		private float _minValue;
		private float _maxValue = 1f;

		public SliderEvent onValueChanged = new SliderEvent();
		[SerializeField]
		private RectTransform m_FillRect;
		[SerializeField]
		private RectTransform m_HandleRect;
		public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; } }
		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }
		public bool wholeNumbers { get; set; }

		public float minValue
		{
			get { return _minValue; }
			set { _minValue = value; Set(_value); }
		}

		public float maxValue
		{
			get { return _maxValue; }
			set { _maxValue = value; Set(_value); }
		}

		public virtual float value
		{
			get { return wholeNumbers ? Mathf.Round(_value) : _value; }
			set { Set(value); }
		}

		public float normalizedValue
		{
			get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}

		protected virtual void Set(float input, bool sendCallback = true)
		{
			float newValue = Mathf.Clamp(input, minValue, maxValue);
			if (wholeNumbers)
			{
				newValue = Mathf.Round(newValue);
			}
			if (_value == newValue)
			{
				return;
			}
			// fillRect and handleRect are never moved here; Unity updates them on each change.
			_value = newValue;
			if (sendCallback)
			{
				onValueChanged.Invoke(newValue);
			}
		}

		/// <summary>The value under the pointer, along the slider's own rect.</summary>
		private void UpdateDrag(PointerEventData eventData)
		{
			var rect = transform as RectTransform;
			if (rect == null || rect.rect.width <= 0f)
			{
				return;
			}
			// The screen point is taken as a world point and only a left-to-right direction is
			// read; Unity converts it with the event camera and honours the slider's direction.
			Vector2 local = rect.InverseTransformPoint(eventData.position);
			normalizedValue = Mathf.Clamp01((local.x - rect.rect.xMin) / rect.rect.width);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			if (IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left)
			{
				UpdateDrag(eventData);
			}
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left)
			{
				UpdateDrag(eventData);
			}
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}
	}
}
