/*
 * Drives the on-screen look of one battle unit from calls made by battle logic: movement, aiming,
 * shots, health, status effects, death, fade-in and selection. Movement is interpolated in Update
 * from a direction, speed and remaining time set by Move, and a snap to the destination ends it.
 * SwitchAnimation is the single route to the animator, and it also keeps a coroutine that plays a
 * random fun idle while the unit rests in Idle. BeginAttack must run before the GameObject
 * overload of MakeShot, because it computes the aim point that overload fires at. On death the
 * unit is destroyed at once, sunk into the ground first, or destroyed after its death animation.
 */
using Elravan.Audio;
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using Rambo.Common.Tasks;
using Rambo.Fx;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Rambo.Battle.View
{/// <summary>
    /// View класс отряда, отвечает за визуал
    /// </summary>
    public class UnitView : MonoBehaviour
    {
        [SerializeField] protected AnimatorBase _animator;
        [SerializeField] private HealthBar _healthBar;
        [SerializeField] private GameObject _glow;
        [SerializeField] private AttackVisualizer _attackVisualizer;
        [SerializeField] protected LookAtController _lookAtController;
        [SerializeField] private RenderHelper _renderHelper;
        [SerializeField] private Shader _alphaShader;
        [SerializeField] private bool _hideOnDeath = true;

        public BattleAudio BattleAudio;
        private AudioData _audioData;
        private Vector3 _direction;
        protected Vector3 _moveTo;
        private float _moveTime;
        private float _speed;
        protected bool _isMoving;
        /// <summary>
        /// Read by Move, OnEnable and SwitchAnimation to skip restarting a walk that is already
        /// playing and to decide whether a fun idle should be scheduled.
        /// </summary>
        public AnimationType _curAnimType = AnimationType.Idle;
        private float _curHealth;
        public int SquadId { get; private set; }
        public int UnitId { get; private set; }
        public string Def { get; private set; }
        /// <summary>
        /// A negative squad id marks a unit that is not on the attacking side.
        /// </summary>
        public bool IsAttacker { get { return SquadId >= 0; } }
        private GameObject _freeze;
        private GameObject _burn;
        private GameObject _acid;
        public bool LookToTarget { get; private set; }
        protected Transform _target;
        protected BoxCollider _targetCollider;
        private BattleFlareEffect _flare;
        protected BattleEffectManager _effectManager;
        protected Vector3 _targetPos;
        private IEnumerator _playFunIdleAfterDelay = null;

        protected virtual IAttackVisualizer AttackVisualizer { get { return _attackVisualizer; } }
        public AnimatorBase Animator { get { return _animator; } }
        /// <summary>
        /// Looks up the AudioData component on first use and caches it for later calls.
        /// </summary>
        private AudioData AudioData
        {
            get
            {
                if (_audioData == null)
                {
                    _audioData = gameObject.GetComponent<AudioData>();
                }
                return _audioData;
            }
        }
        /// <summary>
        /// Bounds in seconds for the random wait before a fun idle plays. SetFunAnimationDelays
        /// replaces them, and the new values apply the next time a wait is scheduled.
        /// </summary>
        private float _minFunIdleDelay = 10f;
        private float _maxFunIdleDelay = 40f;

        public void Init(BattleEffectManager effectManager, bool lookTarget)
        {
            _effectManager = effectManager;

            if (AttackVisualizer != null)
            {
                AttackVisualizer.Init(_effectManager);
            }

            // The health bar gets three colors and starts hidden. SetHealth shows it on the first
            // change after full health.
            _healthBar.Init();
            _healthBar.SetColor(new Color(78f / 256f, 233f / 256f, 1f / 256f, 1f),
                                new Color(248f / 256f, 143f / 256f, 0f, 1f),
                                new Color(230f / 256f, 71f / 256f, 29f / 256f, 1f));

            _healthBar.gameObject.SetActive(false);
            LookToTarget = lookTarget;
            SwitchAnimation(AnimationType.Idle);
        }

        /// <summary>
        /// Full setup for a unit on the battlefield. Health starts at 1, which SetHealth uses to
        /// detect the first damage.
        /// </summary>
        public void Init(BattleEffectManager effectManager, string def, int squadId, int unitId, bool playSound)
        {
            _curHealth = 1f;
            SquadId = squadId;
            UnitId = unitId;
            Def = def;

            if (playSound)
            {
                AudioData.Play(AudioLibrary.BattleSpawnUnit, AudioPriority.Create);
            }

            Init(effectManager, true);
        }

        /// <summary>
        /// Preview mode hides the health bar and glow, because no battle feedback is shown here.
        /// </summary>
        public void SetupPreview()
        {
            if (_healthBar != null)
            {
                _healthBar.gameObject.SetActive(false);
            }
            if (_glow != null)
            {
                _glow.gameObject.SetActive(false);
            }
            _animator.SetPreviewMode();
            SwitchAnimation(AnimationType.Idle);
        }

        /// <summary>
        /// Each frame advances any move. While moving, the unit faces its destination. When stopped
        /// with a target, it faces the target's position offset by the cached box collider's
        /// center.
        /// </summary>
        public virtual void Update()
        {
            Move(Time.deltaTime);

            if (!LookToTarget || _lookAtController == null)
            {
                return;
            }
            Vector3 targetPos = _moveTo;
            if (!_isMoving && _target == null)
            {
                return;
            }
            if (!_isMoving && _target != null)
            {
                targetPos = _target.position;
                if (_targetCollider != null)
                {
                    targetPos = _targetCollider.center + _target.position;
                }
            }
            _lookAtController.LookAt(targetPos);
        }

        /// <summary>
        /// Moves along a straight line at constant speed. Once the remaining time reaches zero, it
        /// snaps to _moveTo so the overshoot of the last frame is removed.
        /// </summary>
        protected void Move(float deltaTime)
        {
            if (!_isMoving)
            {
                return;
            }

            _moveTime -= deltaTime;
            gameObject.transform.Translate(_direction * _speed * deltaTime, Space.World);
            if (_moveTime <= 0)
            {
                transform.position = _moveTo;
                _isMoving = false;
            }
        }

        /// <summary>
        /// Fires at _targetPos, the aim point that BeginAttack computed.
        /// </summary>
        public virtual void MakeShot(GameObject target, BattleEffectDamageType type, int hitDelay)
        {
            SwitchAnimation(AnimationType.Fire);
            MakeShot(_targetPos, type, hitDelay);
        }

        public virtual void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
        {
            SwitchAnimation(AnimationType.Fire);
            if (AttackVisualizer != null)
            {
                AttackVisualizer.VisualizeShot(pos, hitDelay, type);
            }
        }

        /// <summary>
        /// A ray from the effect origin toward the collider's bounds center finds the point on the
        /// collider's surface. If the ray misses, the bounds center is used instead.
        /// </summary>
        public virtual void BeginAttack()
        {
            SwitchAnimation(AnimationType.FirePrepare);
            if (_targetCollider != null && AttackVisualizer != null)
            {
                RaycastHit hit;
                var dir = (_targetCollider.bounds.center - AttackVisualizer.EffectPos).normalized;
                var ray = new Ray(AttackVisualizer.EffectPos, dir);
                if (_targetCollider.Raycast(ray, out hit, Mathf.Infinity))
                {
                    _targetPos = hit.point;
                }
                else
                {
                    _targetPos = _targetCollider.bounds.center;
                }
            }
            else
            {
                Debug.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
            }
        }

        /// <summary>
        /// A retreating unit is removed at once. A killed unit plays its death animation, and
        /// DestroyUnit runs when that animation reports it has finished.
        /// </summary>
        public void Dead(bool retreat)
        {
            LookToTarget = false;
            _isMoving = false;
            _healthBar.gameObject.SetActive(false);
            if (retreat)
            {
                Destroy(gameObject);
            }
            else
            {
                SwitchAnimation(AnimationType.Death, type => DestroyUnit());
                AudioData.Play(AudioLibrary.BattleObjectDestroyed, AudioPriority.Default);
            }
        }

        /// <summary>
        /// _hideOnDeath chooses between sinking the body before destroying it and destroying it
        /// right away.
        /// </summary>
        private void DestroyUnit()
        {
            if (_hideOnDeath)
            {
                StartCoroutine(MoveUnderground());
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Moves the renderer to the Default layer, then lowers the unit by 0.5 units over 1 second
        /// of real time. Timing uses realtimeSinceStartup, so Time.timeScale does not affect it.
        /// </summary>
        private IEnumerator MoveUnderground()
        {
            Renderer unitRenderer = null;
            if (_renderHelper != null)
            {
                unitRenderer = _renderHelper.GetRenderer();
            }
            if (unitRenderer != null)
            {
                unitRenderer.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            float time = 1.0f;
            Vector3 startPos = transform.position;
            Vector3 endPos = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {

                transform.position = Vector3.Lerp(startPos, endPos, (Time.realtimeSinceStartup - start) / time);

                yield return null;
            }

            // Unity's overloaded null check: the object may already have been destroyed while the
            // coroutine was running.
            if (this != null)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// The bar is shown only when the previous value was at least 1. For example, after Init
        /// the first SetHealth(0.8) shows the bar, and later calls just update it.
        /// </summary>
        public void SetHealth(float health)
        {
            if (_curHealth >= 1)
            {
                _healthBar.gameObject.SetActive(true);
            }
            _curHealth = health;
            _healthBar.SetCurrentValue(_curHealth);
        }

        public void UseExtraMaterial(Material extraMaterial, bool use)
        {
            _renderHelper.UseExtraMaterial(extraMaterial, use);
        }

        /// <summary>
        /// Shock only swaps the extra material and toggles the shock sound, and it stops the
        /// animator while shocked. It creates no effect instance.
        /// </summary>
        public void Shock(GameObject effectPrefab, Material extraMaterial, bool shocked)
        {
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, shocked);

                if (shocked)
                {
                    _animator.StopAnimation();
                    BattleAudio.StartShockSound();
                }
                else
                {
                    BattleAudio.StopShockSound();
                }
            }
        }

        /// <summary>
        /// ApplyEffect creates the freeze instance once. The animator is stopped while frozen, and
        /// the instance is destroyed when freezing ends.
        /// </summary>
        public void Freeze(GameObject effectPrefab, Material extraMaterial, bool freezed)
        {
            ApplyEffect(ref _freeze, effectPrefab, extraMaterial, freezed);
            if (_freeze != null)
            {
                if (freezed)
                {
                    _animator.StopAnimation();
                }
                else
                {
                    Destroy(_freeze);
                }
            }
        }

        /// <summary>
        /// The burn instance is kept after its effect stops, so a later burn restarts the same
        /// object instead of creating a new one.
        /// </summary>
        public void Burn(GameObject effectPrefab, Material extraMaterial, bool burn)
        {
            ApplyEffect(ref _burn, effectPrefab, extraMaterial, burn);
            if (_burn != null)
            {
                var _effectMesh = _burn.GetComponent<BattleEffectMesh>();
                if (burn)
                {
                    _effectMesh.Init(null, null);
                    _effectMesh.StartEffect();
                }
                else
                {
                    _effectMesh.StopEffect();
                }
            }
        }

        /// <summary>
        /// Works like Burn, but with its own instance held in _acid.
        /// </summary>
        public void Acidify(GameObject effectPrefab, Material extraMaterial, bool acidify)
        {
            ApplyEffect(ref _acid, effectPrefab, extraMaterial, acidify);
            if (_acid != null)
            {
                var _effectMesh = _acid.GetComponent<BattleEffectMesh>();
                if (acidify)
                {
                    _effectMesh.Init(null, null);
                    _effectMesh.StartEffect();
                }
                else
                {
                    _effectMesh.StopEffect();
                }
            }
        }

        public void Heal(GameObject effectPrefab, Material extraMaterial, bool heal)
        {
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, heal);
            }
        }

        /// <summary>
        /// Adds a temporary RenderHelper to the glow and fades it from clear to its material color.
        /// The unit fades from clear to black through the alpha shader. The rate is 1/duration, so
        /// a duration of 2 gives 0.5.
        /// </summary>
        public void FadeIn(float duration)
        {
            if (_renderHelper != null)
            {
                var glowRenderHelper = _glow.AddComponent<RenderHelper>();
                glowRenderHelper.Init(_glow.renderer, _glow.renderer.sharedMaterial);
                var color = _glow.renderer.material.GetColor("_Color");
                glowRenderHelper.AnimateColors(Color.clear, color, 1 / duration, false);

                _renderHelper.AnimateColors(Color.clear, Color.black, 1 / duration, false, _alphaShader);

                StartCoroutine(OnDeployed(duration));
            }
        }

        /// <summary>
        /// Runs after the fade. It restores default materials and removes the temporary glow helper
        /// that FadeIn added.
        /// </summary>
        private IEnumerator OnDeployed(float delay)
        {
            yield return new WaitForSeconds(delay);

            var glowRenderHelper = _glow.GetComponent<RenderHelper>();
            if (glowRenderHelper != null)
            {
                glowRenderHelper.SetDefaultMaterial();
                Destroy(glowRenderHelper);
            }

            if (_renderHelper != null)
            {
                _renderHelper.SetDefaultMaterial();
            }
        }

        public void Select(bool selected)
        {
            if (_renderHelper != null)
            {
                if (selected)
                {
                    // Selection animates from gray to black at rate 2. Deselecting restores the
                    // default material.
                    _renderHelper.AnimateColors(Color.gray, Color.black, 2f, false);
                }
                else
                {
                    _renderHelper.SetDefaultMaterial();
                }
            }
        }

        /// <summary>
        /// Creates the effect instance only when it is applied and none exists yet, and stores it
        /// back through ref. The extra material is switched either way when a render helper and a
        /// material exist.
        /// </summary>
        private void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            if (apply && target == null)
            {
                target = effectPrefab.InstantiateInParent(transform);
            }
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, apply);
            }
        }

        /// <summary>
        /// Ends any move at once, places the unit at the target and returns it to Idle.
        /// </summary>
        public void Stop(Vector3 target)
        {
            _moveTo = target;
            transform.position = target;
            _isMoving = false;
            SwitchAnimation(AnimationType.Idle);
        }

        /// <summary>
        /// time and sleepDuration are in milliseconds. For a move from (0,0,0) to (10,0,0) over
        /// 2000 ms, _moveTime is 2 s and _speed is 10 / 2000 * 1000 = 5 units/s. A sleepDuration of
        /// 500 then advances the unit 2.5 units straight away.
        /// </summary>
        public void Move(Vector3 from, Vector3 target, float time, int sleepDuration)
        {
            // Stopping the animator is skipped when the unit is already walking, so a new move
            // does not restart the walk cycle.
            if( _curAnimType != AnimationType.Walk )
            {
                _animator.StopAnimation();
            }

            // Clamping to float.Epsilon keeps the speed division below from dividing by zero.
            if (time < float.Epsilon)
            {
                time = float.Epsilon;
            }
            _moveTime = time / (float)1000;

            _moveTo = target;
            transform.position = from;
            var distVector = target - from;
            _direction = distVector.normalized;
            var distLen = distVector.magnitude;
            _speed = (float)distLen / time * 1000f;
            _isMoving = true;

            if (_curAnimType != AnimationType.Walk)
            {
                SwitchAnimation(AnimationType.Walk);
            }

            if (sleepDuration > 0)
            {
                Move((float)sleepDuration / (float)1000);
            }
        }

        /// <summary>
        /// The BoxCollider is cached for aiming in BeginAttack and for the look-at point in Update.
        /// A null target clears it.
        /// </summary>
        public virtual void SetTarget(Transform target)
        {
            _target = target;
            if (target == null)
            {
                _targetCollider = null;
            }
            else
            {
                _targetCollider = target.GetComponent<BoxCollider>();
            }
        }

        /// <summary>
        /// Any previous flare is released first, and the new one is parented to the unit at its
        /// local origin.
        /// </summary>
        public void AttachMarker(BattleFlareEffect flare)
        {
            DisposeFlare();
            _flare = flare;
            _flare.transform.SetParent(transform);
            _flare.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Переключиться на анимацию. За задержку перед анимацией отвечает сервер.
        /// </summary>
        public virtual void SwitchAnimation(
            AnimationType animationType,
            Action<AnimationType> onPlayed = null)
        {
            // Idle schedules a random fun idle. FunIdle leaves the schedule alone. Every other
            // animation cancels it. The fun idle's callback switches back to Idle, which schedules
            // the next one, so this repeats while the unit rests.
            _animator.PlayAnimation(animationType, onPlayed);
            _curAnimType = animationType;

            if (_curAnimType == AnimationType.Idle)
            {
                PlayFunIdleAfterRandomDelay();
            }
            else if (_curAnimType != AnimationType.FunIdle)
            {
                StopFunIdleAfterRandomDelay();
            }
        }

        /// <summary>
        /// Pausing deactivates the whole GameObject. On resume, a unit that was moving restarts its
        /// walk and catches up by sleepDuration milliseconds. This call comes after OnEnable's
        /// animation switch and overrides it.
        /// </summary>
        public void Pause(bool pause, int sleepDuration)
        {
            gameObject.SetActive(!pause);
            if (!pause && _isMoving)
            {
                SwitchAnimation(AnimationType.Walk);
                Move(sleepDuration / 1000f);
            }
        }

        private void OnApplicationQuit()
        {
            _playFunIdleAfterDelay = null;
        }

        /// <summary>
        /// Reactivating while in Idle plays a fun idle at once and then returns to Idle. In any
        /// other state the unit is reset to Idle.
        /// </summary>
        private void OnEnable()
        {
            if (_curAnimType == AnimationType.Idle)
            {
                SwitchAnimation(AnimationType.FunIdle, type => SwitchAnimation(AnimationType.Idle));
                return;
            }
            SwitchAnimation(AnimationType.Idle);
        }

        /// <summary>
        /// Coroutines stop when the object is disabled, so the stored reference is cleared as well.
        /// </summary>
        private void OnDisable()
        {
            StopFunIdleAfterRandomDelay();
        }

        protected virtual void OnDestroy()
        {
            if (BattleAudio != null)
            {
                BattleAudio.Dispose();
            }
            DisposeFlare();
        }

        /// <summary>
        /// The flare is returned to its default parent and hidden instead of destroyed, so it
        /// survives this unit's destruction.
        /// </summary>
        private void DisposeFlare()
        {
            if (_flare != null)
            {
                _flare.SetDefaultParent();
                _flare.gameObject.SetActive(false);
                _flare = null;
            }
        }

        public void SetFunAnimationDelays(float minDelay, float maxDelay)
        {
            _minFunIdleDelay = minDelay;
            _maxFunIdleDelay = maxDelay;
        }

        /// <summary>
        /// Does nothing if the animator has no fun idle animation. Any pending wait is cancelled
        /// before a new delay is drawn from the min/max range. The coroutine only starts while the
        /// object is active in the hierarchy.
        /// </summary>
        private void PlayFunIdleAfterRandomDelay()
        {
            if(!_animator.HasAnimation(AnimationType.FunIdle))
            {
                return;
            }

            StopFunIdleAfterRandomDelay();

            float delay = UnityEngine.Random.Range(_minFunIdleDelay, _maxFunIdleDelay);
            _playFunIdleAfterDelay = PlayFunIdleAfterDelay(delay);
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(_playFunIdleAfterDelay);
            }
        }

        private void StopFunIdleAfterRandomDelay()
        {
            if (_playFunIdleAfterDelay != null)
            {
                StopCoroutine(_playFunIdleAfterDelay);
                _playFunIdleAfterDelay = null;
            }
        }

        private IEnumerator PlayFunIdleAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            PlayFunIdleAnimation();
        }

        /// <summary>
        /// Clears the stored reference, because the wait that led here has already finished.
        /// </summary>
        private void PlayFunIdleAnimation()
        {
            SwitchAnimation(AnimationType.FunIdle, type => SwitchAnimation(AnimationType.Idle));
            _playFunIdleAfterDelay = null;
        }
    }
}
