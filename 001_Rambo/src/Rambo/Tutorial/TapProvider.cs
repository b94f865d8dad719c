/*
 * Turns touch input into tutorial callbacks, checked every frame in Update. SetAction(action) arms
 * a callback that runs on every frame with at least one touch. If that SetAction is called during
 * a touch, the callback waits until that touch ends, so the touch that armed it cannot fire it.
 * SetAction(action, point, radius) runs its callback when the first touch's ground hit lies within
 * radius of a world point. ClearAction disarms all of them.
 */
using Rambo.Common;
using System;
using UnityEngine;

namespace Rambo.Tutorial
{
    using Input = UnityEngine.Input;

    public class TapProvider : MonoBehaviour
    {
        class WorldPointData
        {
            public Vector3 CenterPoint { get; set; }
            public float Radius { get; set; }
            public Action OnClick { get; set; }
        }

        private Action _approvedTapDone = null;
        private Action _tapDone = null;
        private WorldPointData _clickData;
        /// <summary>
        /// True while the touch that was active when SetAction was called is still held.
        /// </summary>
        private bool _setDuringTouch;

        public void SetAction(Action action)
        {
            _tapDone = action;
            _setDuringTouch = Input.touchCount > 0;
        }

        public void SetAction(Action action, Vector3 clickPoint, float radius)
        {
            WorldPointData data = new WorldPointData();
            data.CenterPoint = clickPoint;
            data.OnClick = action;
            data.Radius = radius;
            _clickData = data;
        }

        public void ClearAction()
        {
            _tapDone = null;
            _approvedTapDone = null;
            _clickData = null;
        }

        public void Update()
        {
            if (_approvedTapDone != null || _clickData != null)
            {
                var touches = Input.touches;
                if (touches.Length > 0)
                {
                    if (_approvedTapDone != null)
                    {
                        _approvedTapDone();
                    }
                    // Only the first touch is tested, and the test repeats on every frame that
                    // touch is held.
                    if (_clickData != null && CheckGlobalTap(_clickData, touches[0].position))
                    {
                        _clickData.OnClick();
                    }
                }
            }

            // Once false, this stays false until the next SetAction. Input.touchCount is used
            // because Input has been aliased to UnityEngine.Input.
            _setDuringTouch = _setDuringTouch && Input.touchCount > 0;
            if (_tapDone != null && !_setDuringTouch)
            {
                // The callback is promoted after this frame's touch check, so it can fire on the
                // next frame at the earliest.
                _approvedTapDone = _tapDone;
            }
        }

        private bool AnyButtonMousePressed()
        {
            // Left mouse button or touch
            if (IsMousePressed(0))
                return true;

            return false;
        }

        private bool CheckGlobalTap(WorldPointData data, Vector2 click)
        {
            // No ground hit means no tap. The distance is measured in 3D world space.
            var inputPoint = CameraManager.Instance.GetGroundCollision(click);
            if (inputPoint.HasValue && (inputPoint.Value - data.CenterPoint).magnitude <= data.Radius)
            {
                return true;
            }
            return false;
        }

        private bool IsMousePressed(int id)
        {
            // GetMouseButtonUp is true only on the frame the button is released.
            return Input.GetMouseButtonUp(id);
        }
    }
}
