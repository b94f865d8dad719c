/*
 * Each LateUpdate steps toward the yaw last set by LookAt, which also re-enables rotation. Rotate
 * turns by angle degrees relative to the pivot's current yaw by aiming at a unit point in that
 * direction. Rotate does nothing while rotation is stopped.
 */
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public class LookAtControllerFromMax : LookAtControllerBase
    {
        private float _rotationAngle;
        private Vector3 _lookAt;
        
        public void LateUpdate()
        {
            LookUpdate(false, _rotationAngle);
        }

        public override void LookAt(Vector3 lookAt)
        {
            _lookAt = lookAt;
            _rotationAngle = GetAngleToAim(_lookAt);
            _rotating = true;
        }
                
        public override void Rotate(float angle)
        {
            if (!_rotating)
                return;

            var angleRotation = angle + RotationPoint.transform.eulerAngles.y;

            var lookAt = new Vector3(Mathf.Sin(Mathf.Deg2Rad * angleRotation), 0, Mathf.Cos(Mathf.Deg2Rad * angleRotation));

            LookAt(lookAt + RotationPoint.transform.position);
        }
    }
}
