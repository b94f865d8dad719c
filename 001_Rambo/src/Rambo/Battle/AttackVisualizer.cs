/*
 * Turns an attack into projectile visuals launched from one or more muzzle points through a
 * BattleEffectManager, and Init must run first to store that manager. Each shot either fires from
 * every point at once (Parallel) or from one point at a time in round-robin order (Sequential).
 * Shots at a GameObject raycast against its collider so projectiles land on its surface. Shots at
 * a Vector3 go straight to that point.
 */
using System;
using Rambo.Battle.Fx;
using UnityEngine;

namespace Rambo.Battle
{
    public class AttackVisualizer : MonoBehaviour, IAttackVisualizer
    {
        [SerializeField] private ShootPointsType _pointsType = ShootPointsType.Parallel;
        [SerializeField] private ShootPoint[] _shootPoints = null;

        [SerializeField] protected BattleProjectileType _attackType = BattleProjectileType.SimpleBullet;

        private BattleEffectManager _effectManager;
        /// <summary>
        /// Index of the next point in Sequential mode. With 3 points, shots use 0, 1, 2, then 0
        /// again.
        /// </summary>
        private int _curShootPoint;

        /// <summary>
        /// Position for effects tied to the attack: the first point's effect point, or this
        /// object's own position when no points are set.
        /// </summary>
        public Vector3 EffectPos
        {
            get
            {
                return _shootPoints.Length > 0
                    ? _shootPoints[0]._effectPoint.transform.position
                    : transform.position;
            }
        }

        public BattleProjectileType ProjectileType
        {
            get { return _attackType; }
        }

        /// <summary>
        /// Each shot effect gets Init with two nulls, and points without a shot effect are skipped.
        /// </summary>
        public void Init(BattleEffectManager effectManager)
        {
            _effectManager = effectManager;
            foreach (var shootPoint in _shootPoints)
            {
                if (shootPoint._shotEffect != null)
                {
                    shootPoint._shotEffect.Init(null, null);
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for a null target. Logs an error and fires nothing when Init
        /// has not yet supplied the manager.
        /// </summary>
        public void VisualizeShot(GameObject target, int hitDelay, BattleEffectDamageType damageType)
        {
            if (target == null)
            {
                throw new ArgumentException();
            }

            if (_effectManager == null)
            {
                Debug.LogError("Call AttackVisualizer.VisualizeShot before AttackVisualizer.Init");
                return;
            }

            if (_pointsType == ShootPointsType.Parallel)
            {
                VisualizeParallelShot(target, hitDelay, damageType);
            }
            else if (_pointsType == ShootPointsType.Sequential)
            {
                VisualizeShot(target, hitDelay, damageType, _shootPoints[_curShootPoint]._shotEffect, _shootPoints[_curShootPoint]._effectPoint);
                _curShootPoint++;
                if (_curShootPoint >= _shootPoints.Length)
                {
                    _curShootPoint = 0;
                }
            }
        }

        /// <summary>
        /// Starts the muzzle effect, then casts a ray from the effect point toward the center of
        /// the target collider's bounds, tested against that collider alone. The hit point becomes
        /// the projectile's end. If the ray misses, no projectile is launched, and without a
        /// collider only a warning is logged.
        /// </summary>
        private void VisualizeShot(GameObject target, int hitDelay, 
            BattleEffectDamageType damageType, BattleEffect shootEffect, GameObject effectPoint)
        {
            if (shootEffect != null)
            {
                shootEffect.StartEffect();
            }
            var targetCollider = target.GetComponent<Collider>();
            if (targetCollider != null)
            {

				var endPos = targetCollider.bounds.center;
				var direction = (endPos - effectPoint.transform.position).normalized;
				var beamRay = new Ray(effectPoint.transform.position, direction);
				RaycastHit hitInfo;
				if (targetCollider.Raycast(beamRay, out hitInfo, Mathf.Infinity))
				{
					 _effectManager.LaunchProjectile(effectPoint.transform.position, hitInfo.point, hitDelay, _attackType, damageType);
				}
			}
            else
            {
                Debug.LogWarning("Can't find collider on attack target object : " + target.name);
            }
        }

        /// <summary>
        /// All muzzle effects start before the collider check, so they play even when the target
        /// has no collider. Each point then gets its own ray, so projectiles from spread-out points
        /// land at different surface points.
        /// </summary>
        private void VisualizeParallelShot(GameObject target, int hitDelay, BattleEffectDamageType damageType)
        {
            foreach (var shootPoint in _shootPoints)
            {
                if (shootPoint._shotEffect != null)
                {
                    shootPoint._shotEffect.StartEffect();
                }
            }

            var targetCollider = target.GetComponent<Collider>();
            if (targetCollider != null)
            {
                foreach (var shootPoint in _shootPoints)
                {
                    var endPos = targetCollider.bounds.center;
                    var direction = (endPos - shootPoint._effectPoint.transform.position).normalized;
                    var beamRay = new Ray(shootPoint._effectPoint.transform.position, direction);
                    RaycastHit hitInfo;
                    if (targetCollider.Raycast(beamRay, out hitInfo, Mathf.Infinity))
                    {
                        _effectManager.LaunchProjectile(shootPoint._effectPoint.transform.position,
                            hitInfo.point, hitDelay, _attackType, damageType);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Can't find collider on attack target object : " + target.name);
            }
        }

        /// <summary>
        /// Uses the same mode choice and round-robin as the GameObject overload, but aims at a
        /// fixed point with no collider lookup.
        /// </summary>
        public void VisualizeShot(Vector3 targetPoint, int hitDelay, BattleEffectDamageType damageType)
        {
            if (_pointsType == ShootPointsType.Parallel)
            {
                VisualizeParallelShot(targetPoint, hitDelay, damageType);
                return;
            }
            if (_pointsType == ShootPointsType.Sequential)
            {
                VisualizeShot(targetPoint, hitDelay, damageType, _shootPoints[_curShootPoint]._shotEffect, _shootPoints[_curShootPoint]._effectPoint);
                _curShootPoint++;
                if (_curShootPoint >= _shootPoints.Length)
                {
                    _curShootPoint = 0;
                }
            }
        }

        /// <summary>
        /// Launches from the effect point directly to targetPoint, with no raycast.
        /// </summary>
        private void VisualizeShot(Vector3 targetPoint, int hitDelay, 
            BattleEffectDamageType damageType, BattleEffect shotEffect, GameObject effectPoint)
        {
            if (shotEffect != null)
            {
                shotEffect.StartEffect();
            }

            _effectManager.LaunchProjectile(effectPoint.transform.position, targetPoint, hitDelay, _attackType, damageType);
        }

        /// <summary>
        /// Starts every muzzle effect, then launches one projectile per point, all aimed at the
        /// same targetPoint.
        /// </summary>
        private void VisualizeParallelShot(Vector3 targetPoint, int hitDelay, BattleEffectDamageType damageType)
        {
            foreach (var shootPoint in _shootPoints)
            {
                if (shootPoint._shotEffect != null)
                {
                    shootPoint._shotEffect.StartEffect();
                }
            }

            foreach (var shootPoint in _shootPoints)
            {
                _effectManager.LaunchProjectile(shootPoint._effectPoint.transform.position, targetPoint, hitDelay, _attackType, damageType);
            }
        }

        /// <summary>
        /// Parallel fires from every point on each shot, while Sequential fires from one point per
        /// shot and cycles through them.
        /// </summary>
        private enum ShootPointsType
        {
            Parallel, Sequential
        }

        /// <summary>
        /// One muzzle as set up in the inspector: where projectiles start, plus an optional effect
        /// played on firing.
        /// </summary>
        [Serializable]
        private class ShootPoint
        {
            [SerializeField] public GameObject _effectPoint = null;
            [SerializeField] public BattleEffectMesh _shotEffect = null;
        }
    }
}
