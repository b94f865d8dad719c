/*
 * Turns a pivot horizontally toward a target. LookUpdate steps the stored yaw through the base
 * class, while LookAt rotates the pivot's transform directly.
 */
using System;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public class LookAtController : LookAtControllerBase
    {
        public void LookUpdate(bool isMoving, Vector3 lookAt)
        {        
            var rotationAngle = GetAngleToAim(lookAt);

            LookUpdate(isMoving, rotationAngle);
        }

        public void SetInitialAngle(float angle)
        {
            y = angle;
        }

        public override void LookAt(Vector3 lookAt)
        {
            lookAt.y = _rotationPoint.transform.position.y;

            var dir = (lookAt - _rotationPoint.transform.position).normalized;
                        
            // Nothing turns while the target is within _rotationStop degrees. Otherwise the pivot
            // turns by _rotationSpeed * deltaTime per frame, for example 2.4 degrees at 120 and
            // 0.02 s, and snaps to the target once the remainder fits in one step.
            float angle = Vector3.Angle(_rotationPoint.transform.forward, dir);
            if (angle > -_rotationStop && angle < _rotationStop)
                return;

            float step = _rotationSpeed * Time.deltaTime;
            
            if (Math.Abs(angle) > step)
            {
                int direction = (int)Mathf.Sign(Vector3.Dot(Vector3.up,
                        Vector3.Cross(_rotationPoint.transform.forward, dir)));
                _rotationPoint.transform.Rotate(Vector3.up, step * direction);
            }
            else
            {
                _rotationPoint.transform.forward = dir;
            }
        }
    }
}
