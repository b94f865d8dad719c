/*
 * Holds a pivot's Euler angles and steps its yaw y toward a target angle at _rotationSpeed degrees
 * per second, choosing the shorter way round. LookUpdate writes the angles to the pivot only when
 * y has moved more than _precision since the last write. StopRotation freezes this until _rotating
 * is set again by a subclass.
 */
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public class LookAtControllerBase : MonoBehaviour
    {
        private const float _precision = 0.01f;

        [SerializeField]
        protected GameObject _rotationPoint;

        [SerializeField]
        protected float x;

        [SerializeField]
        protected float y;

        [SerializeField]
        protected float z = 270f;

        private float _prevY;

        [SerializeField]
        protected float _rotationSpeed = 120;

        [SerializeField]
        protected float _rotationStop = 3f;
        protected bool _rotating = true;

        public GameObject RotationPoint
        {
            get { return _rotationPoint; }
        }

        public float RotationSpeed
        {
            get { return _rotationSpeed; }
        }

        public void StopRotation()
        {
            _rotating = false;
        }

        public virtual void LookAt(Vector3 lookAt)
        {
        }

        public virtual void Rotate(float angle)
        {
        }

        protected void LookUpdate(bool isMoving, float rotationAngle)
        {
            if (_rotating)
            {
                // While isMoving is true y is not stepped, but a y changed elsewhere, for example
                // by SetInitialAngle, is still written below.
                if (!isMoving)
                {
                    var frameStep = _rotationSpeed * Time.deltaTime;
                    if (GetDeltaAngle(y, rotationAngle) > frameStep)
                    {
                        if (IsClockwise(y, rotationAngle))
                        {
                            y -= frameStep;
                        }
                        else
                        {
                            y += frameStep;
                        }
                    }
                    else
                    {
                        y = rotationAngle;
                    }
                }

                if (Mathf.Abs(_prevY - y) > _precision)
                {
                    _rotationPoint.transform.eulerAngles = new Vector3(x, y, z);
                    _prevY = y;
                }
            }
        }

        /// <summary>
        /// Shortest distance between two angles: 350 and 10 give delta 340, which becomes (340 -
        /// 360) % 360 = -20, so 20.
        /// </summary>
        private float GetDeltaAngle(float angle1, float angle2)
        {
            var delta = angle1 - angle2;

            if (Mathf.Abs(delta) < 180f)
            {
                return Mathf.Abs(delta);
            }
            else
            {
                return Mathf.Abs((delta - Mathf.Sign(delta) * 360f) % 360f);
            }
        }

        /// <summary>
        /// True means y must decrease: 30 toward 10 gives delta 20, so y falls. 350 toward 10 gives
        /// delta 340, so y rises past 360 rather than falling by 340.
        /// </summary>
        private bool IsClockwise(float angle1, float angle2)
        {
            var delta = angle1 - angle2;

            if (Mathf.Abs(delta) < 180f)
            {
                return delta > 0f;
            }
            else
            {
                return delta <= 0f;
            }
        }

        /// <summary>
        /// Signed yaw from world +z to the target on the pivot's plane, in -180..180. A target
        /// toward +x gives +90, matching Unity's yaw, and one straight behind gives 180.
        /// </summary>
        protected float GetAngleToAim(Vector3 aim)
        {
            aim.y = _rotationPoint.transform.position.y;

            var dir = (aim - _rotationPoint.transform.position).normalized;

            float angle = Vector3.Angle(Vector3.forward, dir);
            float sign = Mathf.Sign(Vector3.Dot(Vector3.up,
                Vector3.Cross(Vector3.forward, dir)));

            return angle * sign;
        }
    }
}
