/*
 * Drives a defensive building's gun. While it has no target, the gun turns idly on a random timer,
 * either aiming at a random point between the deploy edges or rotating by a random signed angle;
 * once a target is set, Update keeps it facing the target. Shots play the fire animation and give
 * the attack visualizer a hit point, and a shot at a GameObject is first raycast onto that
 * object's box collider. Rotation is held still while the base class's _freeze is set or the
 * building is being built or upgraded.
 */
using System.Collections;
using UnityEngine;
using Rambo.Fx;
using Rambo.Battle.Visualization;

namespace Rambo.Battle.View
{
    public class DefenseMapItem : MapItem
    {
        [SerializeField]
        protected AttackVisualizer _attackVisualizer = null;

        [SerializeField]
        protected LookAtControllerBase _lookAtController;

        [SerializeField]
        protected AnimatorBase _animator;

        /// <summary>
        /// Range of the idle turn delay in seconds, passed to WaitForSeconds.
        /// </summary>
        [SerializeField]
        protected float _minRotateDelay = 6;
        [SerializeField]
        protected float _maxRotateDelay = 10;
        /// <summary>
        /// Range of the random idle turn angle passed to LookAtControllerBase.Rotate.
        /// </summary>
        [SerializeField]
        protected float _minRotateAngle = 20;
        [SerializeField]
        protected float _maxRotateAngle = 50;

        protected Transform _target;
        protected Collider _targetCollider;

        protected bool IsRotationLocked { get { return _freeze != null || _isUpgrading; } }

        private bool _isUpgrading = false;

        protected Vector3? _leftEdge;
        protected Vector3? _rightEdge;

        private void Start()
        {
            // A zero delay makes the first idle turn happen right away.
            StartCoroutine(RotateGun(0));
        }

        public override void SetDeployEdges(Vector3 leftEdge, Vector3 rightEdge)
        {
            _leftEdge = leftEdge;
            _rightEdge = rightEdge;
        }

        public override void Init(BattleEffectManager effectManager, HealthBar healthBar, rambo.battle.MapObjectDef def, int level, string stateId, bool battle = false)
        {
            base.Init(effectManager, healthBar, def, level, stateId, battle);
            if (_attackVisualizer != null)
            {
                _attackVisualizer.Init(effectManager);
            }
            // Only these two state ids lock rotation; any other state, null included, leaves it
            // free.
            _isUpgrading = stateId == "building" || stateId == "upgrade";
        }

        public override void SetTarget(Transform target)
        {
            _target = target;
            if (target == null)
            {
                _targetCollider = null;
            }
            else
            {
                // Only a BoxCollider is looked up; a target without one leaves _targetCollider
                // null, and MakeShot(GameObject) then only logs a warning.
                _targetCollider = target.GetComponent<BoxCollider>();
            }
        }

        public override void MakeShot(GameObject target, BattleEffectDamageType type, int hitDelay)
        {
            if (_animator != null)
            {
                _animator.PlayAnimation(AnimationType.Fire);
            }

            if (_targetCollider != null && _attackVisualizer != null)
            {
                RaycastHit hit;
                // The ray runs from the effect position toward the collider's center and is tested
                // against that collider only, so the shot lands on the side facing the gun; a miss
                // draws no shot.
                Vector3 dir = (_targetCollider.bounds.center - _attackVisualizer.EffectPos).normalized;
                Ray ray = new Ray(_attackVisualizer.EffectPos, dir);
                if (_targetCollider.Raycast(ray, out hit, Mathf.Infinity))
                {
                    MakeShot(hit.point, type, hitDelay);
                }
            }
            else
            {
                Debug.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
            }
        }

        public override void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
        {
            if (_animator != null)
            {
                _animator.PlayAnimation(AnimationType.Fire);
            }

            if (_attackVisualizer != null)
            {
                _attackVisualizer.VisualizeShot(pos, hitDelay, type);
            }
        }

        protected virtual IEnumerator RotateGun(float delay)
        {
            yield return new WaitForSeconds(delay);

            if (_lookAtController != null && !IsRotationLocked)
            {
                if (_leftEdge != null && _rightEdge != null)
                {
                    Vector3 line = _leftEdge.Value - _rightEdge.Value;
                    // Picks a point on the segment from the right edge toward the left one, e.g. a
                    // segment of length 8 and a roll of 3 aim 3 units from the right edge.
                    Vector3 aim = _rightEdge.Value + line.normalized * Random.Range(0, line.magnitude);
                    _lookAtController.LookAt(aim);
                }
                else
                {
                    float angle = Random.Range(_minRotateAngle, _maxRotateAngle);
                    // The integer Random.Range excludes 2, so this yields 0 or 1 and a sign of -1
                    // or +1.
                    int direction = Random.Range(0, 2) * 2 - 1;

                    _lookAtController.Rotate(direction * angle);
                }
            }

            // The idle loop reschedules itself only while there is no target; once it runs with a
            // target set it ends, and SetTarget(null) does not start it again.
            if (_target == null)
            {
                StartCoroutine(RotateGun(Random.Range(_minRotateDelay, _maxRotateDelay)));
            }
        }

        public virtual void Update()
        {
            if (_target == null)
            {
                return;
            }

            if (_lookAtController != null && !IsRotationLocked)
            {
                // Tracks the target every frame, so idle turns are not needed while a target is
                // set.
                _lookAtController.LookAt(_target.position);
            }
        }
    }
}
