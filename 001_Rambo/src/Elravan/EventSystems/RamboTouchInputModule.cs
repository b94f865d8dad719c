namespace Elravan.EventSystems
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The game's input module on touch screens: one finger works as RamboStandaloneInputModule's
    /// pointer; two fingers pinch, and each step of the pinch goes as a ZoomEventData to the
    /// IZoomHandler under the fingers' midpoint. Spreading the fingers gives a negative value, as
    /// scrolling up does.
    /// </summary>
    [AddComponentMenu("Event/Rambo Touch Input Module")]
    public class RamboTouchInputModule : RamboStandaloneInputModule
    {
        private bool _pinching;

        private float _lastDistance;

        private Vector2 _lastCenter;

        public override void Process()
        {
            if (Input.touchCount < 2)
            {
                _pinching = false;
                base.Process();
                return;
            }

            var first = Input.touches[0].position;
            var second = Input.touches[1].position;
            var distance = Vector2.Distance(first, second);
            var center = (first + second) / 2f;

            if (_pinching)
            {
                var pointer = new PointerEventData(eventSystem) { position = center };
                eventSystem.RaycastAll(pointer, m_RaycastResultCache);
                var target = FindFirstRaycast(m_RaycastResultCache).gameObject;
                m_RaycastResultCache.Clear();

                var zoom = new ZoomEventData(eventSystem)
                {
                    Value = (_lastDistance - distance) / Mathf.Max(1, Screen.height),
                    Position = center,
                    PosDelta = center - _lastCenter
                };
                ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IZoomHandler>(target), zoom, ExtendedEvents.ZoomEventHandler);
            }

            _pinching = true;
            _lastDistance = distance;
            _lastCenter = center;
        }
    }
}
