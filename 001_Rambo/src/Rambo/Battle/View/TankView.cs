/*
 * Tank unit whose hull and turret turn separately. Update moves the hull, faces it toward its move
 * point and scrolls the tread texture. LateUpdate aims the turret and measures its angle to the
 * hull, and that angle picks the directional fire animation.
 */
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
  public class TankView : UnitView
  {
    [SerializeField] private LookAtController _towerController;
    [SerializeField] private Renderer _treadRenderer;

    private float _treadRotation;
    private float _towerAngle;
    private float _towerSign;
    
    [SerializeField]
    private float _treadRotationSpeed = 0.3f;

    private Vector3 _zeroVector = Vector3.zero;

    /// <summary>
    /// Sets the turret's starting yaw toward the world origin as a signed angle from world forward:
    /// a turret at (10,0,0) faces (-1,0,0), which is 90 degrees with sign -1, so -90.
    /// </summary>
    private void Start()
    {
      var startPos = _towerController.RotationPoint.transform.position;
      var towerY = startPos.y;
      var dir = (Vector3.zero - _towerController.RotationPoint.transform.position).normalized;
      var sign = Mathf.Sign(Vector3.Dot(Vector3.up, Vector3.Cross(Vector3.forward, dir)));
      towerY = Vector3.Angle(Vector3.forward, dir) * sign;
      _towerController.SetInitialAngle(towerY);
    }

    public override void Update()
    {
      Move(Time.deltaTime);

      if (_isMoving && _lookAtController != null)
      {
        _lookAtController.LookAt(_moveTo);

        if (_treadRenderer != null)
        {
          _treadRenderer.material.SetFloat("_Scroll1", _treadRotation);
          _treadRenderer.material.SetFloat("_Scroll2", _treadRotation);
          _treadRotation += _treadRotationSpeed * Time.deltaTime;
          // Wraps the scroll offset back to 0 once it passes 100.
          if (_treadRotation > 100)
          {
            _treadRotation = 0;
          }
        }
      }
    }

    public void LateUpdate()
    {
      if(_towerController != null)
      {
        var lookTarget = _moveTo;
        // With a target the turret aims at its position, plus the collider center offset when one
        // is known; with no target it aims at the zero vector.
        if(_target != null)
        {
          lookTarget = _target.position;
          if (_targetCollider != null && _target != null)
          {
            lookTarget = _targetCollider.center + _target.position;
          }
          _towerController.LookUpdate(_isMoving, lookTarget);
        }
        else
        {
          _towerController.LookUpdate(_isMoving, _zeroVector);
        }
      }

      // Unsigned angle and side between turret and hull forward, read by SwitchAnimation.
      _towerAngle = Vector3.Angle(_towerController.RotationPoint.transform.forward, _lookAtController.RotationPoint.transform.forward);
      _towerSign = Mathf.Sign(Vector3.Dot(Vector3.up, Vector3.Cross(_towerController.RotationPoint.transform.forward, _lookAtController.RotationPoint.transform.forward)));
    }

    public override void SwitchAnimation(AnimationType animationType, System.Action<AnimationType> onPlayed = null)
    {
      // Within 45 degrees it fires forward, from 135 it fires backward, otherwise it fires to the
      // side given by the sign; 90 with a negative sign plays FireRight.
      if (animationType == AnimationType.Fire)
      {
        if (_towerAngle <= 45)
        {
          _animator.PlayAnimation(AnimationType.Fire);
        }
        else if(_towerAngle >= 135)
        {
          _animator.PlayAnimation(AnimationType.FireBack);
        }
        else
        {
          if (_towerSign < 0)
          {
            _animator.PlayAnimation(AnimationType.FireRight);
          }
          else
          {
            _animator.PlayAnimation(AnimationType.FireLeft);
          }
        }
      }
      else if (animationType == AnimationType.FireRight)
      {
        _animator.StopAnimation();
      }
      else
      {
        base.SwitchAnimation(animationType, onPlayed);
      }
    }
  }
}
