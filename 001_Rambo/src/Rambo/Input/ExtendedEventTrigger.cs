/*
 * Turns pointer input on this object into camera control. Unused drags pan the camera, scroll and
 * pinch zoom it, and the touch-end event from the input module ends the drag. A flag ensures each
 * DragStart is matched by one DragEnd.
 */
using Elravan.EventSystems;
using Rambo.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Input {
    public class ExtendedEventTrigger : EventTrigger, ITouchEndHandler, IZoomHandler {

    private const float _zoomScrollSpeed = 0.1f;

    private bool _isDragging;

    public override void OnDrag(PointerEventData eventData) {
        base.OnDrag(eventData);

        // Drags already used by EventTrigger entries do not move the camera.
        if (!eventData.used) {
            StartDrag();
            CameraManager.Instance.DragMove(eventData.position, eventData.delta);
        }
    }

    public override void OnScroll(PointerEventData eventData) {
        base.OnScroll(eventData);
        if (eventData != null) {
            // Scrolling up lowers the zoom value; a scroll delta y of 1 gives -0.1.
            CameraManager.Instance.Zoom(-eventData.scrollDelta.y * _zoomScrollSpeed, Vector3.zero, Vector3.zero);
        }
    }

    /// <summary>
    /// Sent by the input module once no mouse button is held; ends the camera drag only if one was
    /// started.
    /// </summary>
    public void OnTouchEnd() {
        if (_isDragging)
        {
            CameraManager.Instance.DragEnd();
            _isDragging = false;
        }
    }

    public void OnZooming(ZoomEventData eventData)
    {
        StartDrag();
        CameraManager.Instance.Zoom(eventData.Value, eventData.Position, eventData.PosDelta);
    }

    private void StartDrag()
    {
        if (_isDragging)
        {
            return;
        }

        _isDragging = true;
        CameraManager.Instance.DragStart();
    }
}
}
