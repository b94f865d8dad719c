// Stand-in for Unity's UnityEngine.UI.ScrollRect: dragging moves its content; positions are kept, nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public enum MovementType
		{
			Unrestricted,
			Elastic,
			Clamped
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		// Serialized as in Unity, so a blank scroll view gets its content.
		[SerializeField]
		private RectTransform m_Content;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public float scrollSensitivity { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		private RectTransform ViewRect
		{
			get { return transform as RectTransform; }
		}

		/// <summary>0 when the content's start is at the view's start, 1 when its end is at the view's end.</summary>
		private float GetNormalized(int axis)
		{
			if (content == null)
			{
				return 0f;
			}
			float hidden = content.rect.size[axis] - ViewRect.rect.size[axis];
			if (hidden <= 0f)
			{
				return 0f;
			}
			float offset = content.anchoredPosition[axis];
			// The position is read from anchoredPosition alone, as if the content were anchored at
			// the view's top-left, and clamped to 0..1; Unity compares content and view bounds and
			// can go past that range.
			return axis == 0 ? Mathf.Clamp01(-offset / hidden) : Mathf.Clamp01(1f - offset / hidden);
		}

		private void SetNormalized(float value, int axis)
		{
			if (content == null)
			{
				return;
			}
			float hidden = Mathf.Max(0f, content.rect.size[axis] - ViewRect.rect.size[axis]);
			Vector2 position = content.anchoredPosition;
			position[axis] = axis == 0 ? -value * hidden : (1f - value) * hidden;
			content.anchoredPosition = position;
			onValueChanged.Invoke(normalizedPosition);
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalized(value.x, 0);
				SetNormalized(value.y, 1);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return GetNormalized(0); }
			set { SetNormalized(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalized(1); }
			set { SetNormalized(value, 1); }
		}

		public void StopMovement()
		{
			velocity = Vector2.zero;
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null || eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			Vector2 delta = eventData.delta;
			// The raw screen delta is added: no elastic or clamped limit and no inertia follow,
			// unlike Unity.
			content.anchoredPosition += new Vector2(horizontal ? delta.x : 0f, vertical ? delta.y : 0f);
			onValueChanged.Invoke(normalizedPosition);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		public virtual void OnScroll(PointerEventData data)
		{
			if (content == null)
			{
				return;
			}
			Vector2 delta = data.scrollDelta * scrollSensitivity;
			content.anchoredPosition += new Vector2(horizontal ? delta.x : 0f, vertical ? -delta.y : 0f);
			onValueChanged.Invoke(normalizedPosition);
		}
	}
}
