/*
 * A slider whose handle follows the drag's movement instead of jumping to wherever the pointer is.
 * A press records whether it landed on the handle and where it was. Each drag that did not start
 * on the handle then rewrites the pointer position to the handle's screen position plus the
 * movement since the last event, and passes that to the base slider. SetActive dims the "Back"
 * image and hides the fill and handle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class DonateSlider : Slider
    {
        private Image _backgroundImage;
        private Camera _uiCamera;
        private Vector2 _lastPosition;
        private bool _moveByHandle;

        protected override void Awake()
        {
            base.Awake();
            _backgroundImage = transform.FindChild("Back").GetComponent<Image>();
        }

        protected override void Start()
        {
            base.Start();
            Canvas canvas = transform.root.GetComponent<Canvas>();
            _uiCamera = canvas.worldCamera;
        }

        /// <summary>
        /// Base is not called here, so a press alone does not move the value to the press point.
        /// </summary>
        public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            _moveByHandle = RectTransformUtility.RectangleContainsScreenPoint(handleRect, eventData.pressPosition, _uiCamera);
            _lastPosition = eventData.pressPosition;
        }

        public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!_moveByHandle)
            {
                Vector2 handleCurPos = eventData.position;
                Vector2 handleOffset = handleCurPos - _lastPosition;
                _lastPosition = handleCurPos;

                // Example: the handle is at screen (200,100) and the pointer moves from (50,80) to
                // (60,85). The offset is (10,5), so the base slider sees (210,105) and the handle
                // shifts by the same amount.
                eventData.position = RectTransformUtility.WorldToScreenPoint(_uiCamera, handleRect.position) + handleOffset;
            }
            base.OnDrag(eventData);
        }

        public void SetActive(bool isActive)
        {
            _backgroundImage.color = new Color(_backgroundImage.color.r, _backgroundImage.color.g, _backgroundImage.color.b, isActive ? 1.0f : 0.33f);
            fillRect.gameObject.SetActive(isActive);
            handleRect.gameObject.SetActive(isActive);
        }
    }
}
