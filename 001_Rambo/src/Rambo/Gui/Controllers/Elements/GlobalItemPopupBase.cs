/*
 * Places a popup box and its tail on a canvas next to a world point. Init stores the point and
 * active camera and hides the popup through its CanvasGroup; after the frame ends, UpdatePosition
 * runs and the popup becomes visible. UpdatePosition converts the point to canvas coordinates and
 * asks GetPivot which side has room. It then sets the box pivot, the tail's anchor, rotation and
 * flip, and the box offset. SetCanvasSize must be called before positioning, because every edge
 * test reads _canvasSize. Subclasses fill _callbacks, and InvokeCallback dispatches button presses
 * through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class GlobalItemPopupBase : MonoBehaviour, IGlobalItemPopup
	{
		[Serializable]
		public class ButtonEntry
		{
			public CanvasButtonType ButtonType;
			public Button Button;
		}

		[SerializeField]
		protected RectTransform _back;
		[SerializeField]
		protected Image _tail;
		[SerializeField]
		protected ButtonEntry[] _buttons;
		[SerializeField]
		protected float _screenPadding = 18f;
		[SerializeField]
		protected float _tailOffset = 19f;
		[SerializeField]
		protected float _tailLocalOffsetPadding = 13f;
		[SerializeField]
		protected Animator _animator;
		[SerializeField]
		protected CanvasGroup _canvasGroup;

		/// <summary>
		/// Actions keyed by button type; while null, InvokeCallback does nothing.
		/// </summary>
		protected Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> _callbacks;

		/// <summary>
		/// Zero until SetCanvasSize is called, which makes every room test in GetPivot come out
		/// negative.
		/// </summary>
		protected Vector2 _canvasSize;
		protected Vector3 _followPoint;
		protected Vector3 _topAnchor;
		protected Vector3 _bottomAnchor;
		protected Camera _globalCamera;

		public void Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor)
		{
			_followPoint = followPoint;
			_topAnchor = topAnchor;
			_bottomAnchor = bottomAnchor;
			_globalCamera = CameraManager.Instance.ActiveCamera.camera;

			HideForFrame();
		}

		private void HideForFrame()
		{
			if (_canvasGroup != null)
			{
				_canvasGroup.alpha = 0;
			}
			StartCoroutine(SkipFrame());
		}

		/// <summary>
		/// Positions the popup only after the current frame ends, keeping it transparent until
		/// then.
		/// </summary>
		private IEnumerator SkipFrame()
		{
			yield return new WaitForEndOfFrame();
			UpdatePosition();
			if (_canvasGroup != null)
			{
				_canvasGroup.alpha = 1;
			}
		}

		public void SetCanvasSize(Vector2 canvasSize)
		{
			this._canvasSize = canvasSize;
		}

		/// <summary>
		/// Box size in the popup root's parent units: sizeDelta times the back's scale times the
		/// root's scale, e.g. (200,100) with root scale 0.5 gives (100,50).
		/// </summary>
		private Vector2 Size
		{
			get
			{
				var size = _back.sizeDelta;

				return new Vector2(
					size.x * _back.localScale.x * transform.localScale.x,
					_back.sizeDelta.y * _back.localScale.y * transform.localScale.y);
			}
		}
		public void UpdatePosition()
		{
			var localPoint = CameraManager.Instance.GetCanvasPosition(_globalCamera, _followPoint);
			var tailScaleY = 1f;
			var tailAngle = 0f;
			var tailLocalOffsetY = 0f;

			Vector2 offset;
			var pivot = GetPivot(localPoint, out offset, ref tailScaleY, ref tailAngle, ref tailLocalOffsetY);

			// Bottom-centre pivot makes the tail rotate and flip around the edge where it meets
			// the box.
			_tail.rectTransform.pivot = new Vector2(0.5f, 0);
			_tail.rectTransform.localEulerAngles = new Vector3(0, 0, tailAngle);
			_tail.rectTransform.localScale = new Vector3(1, tailScaleY, 1);
			_tail.rectTransform.anchorMax = _tail.rectTransform.anchorMin = pivot;
			// Maps the pivot's 0..1 range to a -1..1 direction; pivot (0.5,0) gives (0,-1)*19 =
			// (0,-19), pushing the tail 19 below the box's bottom edge.
			var tailOffset = new Vector2(pivot.x * 2 - 1, pivot.y * 2 - 1);
			tailOffset *= _tailOffset;
			_tail.rectTransform.anchoredPosition = tailOffset + new Vector2(0, tailLocalOffsetY);
			_back.pivot = pivot;
			// Subtracting the tail offset moves the box away from the point by the tail length;
			// with pivot (0.5,0), zero clamp offset and scale 1 the box moves up 19. Dividing by
			// the root scale turns canvas units into local units.
			var addictingOffset = new Vector2((offset.x - tailOffset.x) / transform.localScale.x, (offset.y - tailOffset.y) / transform.localScale.y);

			_back.anchoredPosition = addictingOffset;
		}

		public virtual void Destroy()
		{
			// Unity's overloaded equality makes this false once the object is destroyed, so a
			// second Destroy call does nothing.
			if (this != null)
			{
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Tries sides in the order above, below, right, left. Above and below are kept only when
		/// GetOffset needs no horizontal shift; right and left are kept regardless. When every side
		/// overflows, the side with the least overflow also qualifies; if nothing matches, the
		/// pivot stays centred with zero offset.
		/// </summary>
		protected Vector2 GetPivot(Vector2 zeroPoint, out Vector2 offset, ref float tailScaleY, ref float tailAngle, ref float tailLocalOffsetY)
		{
			var pivot = Vector2.one * 0.5f;
			// Room above the point after the box, padding and tail: canvas height 1000, point y
			// 800, box height 150 gives 1000 - 987 = 13, so above fits.
			var top = _canvasSize.y - (zeroPoint.y + Size.y + _screenPadding + _tailOffset);
			var bottom = zeroPoint.y - Size.y - _screenPadding - _tailOffset;
			var right = _canvasSize.x - (zeroPoint.x + Size.x + _screenPadding + _tailOffset);
			var left = zeroPoint.x - Size.x - _screenPadding - _tailOffset;
			var maxExceeding = 0f;
			// Largest of four negatives is the smallest overflow; otherwise it stays 0 and only
			// the non-negative tests matter.
			if (top < 0 && bottom < 0 && right < 0 && left < 0)
			{
				maxExceeding = Mathf.Max(top, bottom, right, left);
			}

			if (top >= 0 || Mathf.Abs(top - maxExceeding) < Single.Epsilon)
			{
				pivot = new Vector2(0.5f, 0);
				offset = GetOffset(zeroPoint, pivot);
				if (Mathf.Abs(offset.x) < 0.001f) return pivot;
			}
			if (bottom >= 0 || Mathf.Abs(bottom - maxExceeding) < Single.Epsilon)
			{
				pivot = new Vector2(0.5f, 1);
				offset = GetOffset(zeroPoint, pivot);
				if (Mathf.Abs(offset.x) < 0.001f)
				{
					// Flips the tail so it points down from the box placed below the point.
					tailScaleY = -1;
					return pivot;
				}
			}
			if (right >= 0 || Mathf.Abs(right - maxExceeding) < Single.Epsilon)
			{
				pivot = new Vector2(0, 0.5f);
				offset = GetOffset(zeroPoint, pivot);
				// Tail turned sideways, and slid along the box edge by the opposite of the
				// vertical clamp shift so it still points at the point.
				tailAngle = -90f;
				tailLocalOffsetY = GetProperTailLocalOffset(-offset.y);
				return pivot;
			}
			if (left >= 0 || Mathf.Abs(left - maxExceeding) < Single.Epsilon)
			{
				pivot = new Vector2(1, 0.5f);
				offset = GetOffset(zeroPoint, pivot);
				tailAngle = -90f;
				tailScaleY = -1;
				tailLocalOffsetY = GetProperTailLocalOffset(-offset.y);
				return pivot;
			}

			offset = Vector2.zero;
			return pivot;
		}

		/// <summary>
		/// Shift that keeps a box placed at point with this pivot at least _screenPadding inside
		/// the canvas; canvas width 1000, point x 950, width 200, pivot x 0.5 gives 1068 &gt; 1000,
		/// so offsetX = -68. The right and top edges are checked first, so they win when the box is
		/// larger than the canvas.
		/// </summary>
		protected Vector2 GetOffset(Vector2 point, Vector2 pivot)
		{
			float offsetX = 0;
			float offsetY = 0;
			if (point.x + Size.x * (1 - pivot.x) + _screenPadding > _canvasSize.x)
			{
				offsetX = _canvasSize.x - (point.x + Size.x * (1 - pivot.x) + _screenPadding);
			}
			else if (point.x - Size.x * pivot.x < _screenPadding)
			{
				offsetX = Size.x * pivot.x + _screenPadding - point.x;
			}

			if (point.y + Size.y * (1 - pivot.y) + _screenPadding > _canvasSize.y)
			{
				offsetY = _canvasSize.y - (point.y + Size.y * (1 - pivot.y) + _screenPadding);
			}
			else if (point.y - Size.y * pivot.y < _screenPadding)
			{
				offsetY = Size.y * pivot.y + _screenPadding - point.y;
			}

			return new Vector2(offsetX, offsetY);
		}

		/// <summary>
		/// Clamps the tail's offset along the box's half-height minus padding: height 100, tail
		/// width 20, pivot x 0.5, padding 13 gives a limit of 27. It reads the tail's current
		/// pivot, which UpdatePosition sets to 0.5 only after GetPivot returns, so the first call
		/// uses the prefab's pivot.
		/// </summary>
		protected float GetProperTailLocalOffset(float offset)
		{
			float fix = offset;
			if (fix + _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x > _back.sizeDelta.y / 2 - _tailLocalOffsetPadding)
			{
				fix = _back.sizeDelta.y / 2 - _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x - _tailLocalOffsetPadding;
			}
			else if (fix - _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x < -_back.sizeDelta.y / 2 + _tailLocalOffsetPadding)
			{
				fix = -_back.sizeDelta.y / 2 + _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x + _tailLocalOffsetPadding;
			}

			return fix;
		}

		protected void InvokeCallback(CanvasButtonType type)
		{
			if (_callbacks == null) return;
			if (_callbacks.ContainsKey(type))
			{
				_callbacks[type]();
			}
		}

		protected virtual void OnEnable()
		{
			// Quality level index 0 skips the Show animation.
			if (QualitySettings.GetQualityLevel() != 0)
			{
				_animator.Play("Show");
			}
		}

		protected virtual void Update()
		{
		}
	}
}
