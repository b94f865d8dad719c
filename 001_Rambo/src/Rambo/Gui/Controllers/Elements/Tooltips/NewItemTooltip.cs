/*
 * Places an item tooltip at a point and keeps it inside its parent horizontally, moving its tail
 * so it still points at the original spot. It hides itself when the mouse is dragged while the
 * button is held.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	using Input = UnityEngine.Input;

	public class NewItemTooltip : SimpleTooltip
	{
		const int _dragPrecision = 10;

		[SerializeField]
		VerticalLayoutGroup _content;
		[SerializeField]
		RectTransform _tail;
		[SerializeField]
		float _tailPadding;

		Vector3 _prevMousePosition;
		bool _isDown;

		public void SetPosition(Vector3 initPos)
		{
			_rectTransform.position = initPos;
			RectTransform parent = _rectTransform.parent as RectTransform;
			float anchorX = _rectTransform.anchoredPosition.x;
			float tailAnchorX = 0;
			// When the right edge overshoots, the box is pulled back and the tail offset by the
			// same amount, then capped to stay _tailPadding inside the box edge; the left branch
			// does the same against its own bound.
			if (_rectTransform.anchoredPosition.x + _rectTransform.rect.xMax > parent.rect.width * (1 - _rectTransform.anchorMin.x))
			{
				_rectTransform.anchoredPosition = new Vector2(parent.rect.width * (1 - _rectTransform.anchorMin.x) - _rectTransform.rect.xMax, _rectTransform.anchoredPosition.y);
				tailAnchorX = anchorX - _rectTransform.anchoredPosition.x;
				if(tailAnchorX + _tail.rect.xMax > _rectTransform.rect.xMax - _tailPadding)
				{
					tailAnchorX = _rectTransform.rect.xMax - _tailPadding - _tail.rect.xMax;
				}
			}
			else if (_rectTransform.anchoredPosition.x + _rectTransform.rect.xMin < -parent.rect.width)
			{
				_rectTransform.anchoredPosition = new Vector2(-parent.rect.width - _rectTransform.rect.xMin, _rectTransform.anchoredPosition.y);
				tailAnchorX = anchorX - _rectTransform.anchoredPosition.x;
				if (tailAnchorX + _tail.rect.xMin < _rectTransform.rect.xMin + _tailPadding)
				{
					tailAnchorX = _rectTransform.rect.xMin + _tailPadding - _tail.rect.xMin;
				}
			}
			// Without overshoot the tail offset stays zero.
			_tail.anchoredPosition = new Vector2(tailAnchorX, _tail.anchoredPosition.y);
		}

		protected override void Update()
		{
			base.Update();
			if (Input.GetMouseButtonDown(0))
			{
				_isDown = true;
			}
			if (Input.GetMouseButtonUp(0))
			{
				_isDown = false;
			}
			// _dragPrecision is compared with the squared distance, so moving more than about 3.2
			// pixels in one frame while the button is held hides the tooltip.
			if ((Input.mousePosition - _prevMousePosition).sqrMagnitude > _dragPrecision && _isDown)
			{
				gameObject.SetActive(false);
				_isDown = false;
			}
			_prevMousePosition = Input.mousePosition;
		}
	}
}
