/*
 * Animates a pickup vehicle that drives along a transport path to a queue slot, waits to be
 * clicked for its cargo, then drives off and destroys itself. Arrive builds the route, and after a
 * per-index delay Update steers the pickup from point to point, slowing over the last stretch.
 * OnClicked asks the checker given to SetData which resources fit, then raises Collect and
 * StorageFilled. Depart starts the departure coroutines when the pickup is standing still; if it
 * is still arriving, Depart only sets flags that Update acts on when the route ends. SetData must
 * run before any click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using UnityEngine;
using Rambo.Fx;

namespace Rambo.Views
{
    public class PickupView : MonoBehaviour
    {
        private const float _minEffectDelay = 5f; // повторить анимацию эффекта при отказе зачисления ресурсов можно не чаще, чем один раз в 5 cекунд                
        private const float _minSpeed = 0.1f; // минимальная скорость перемещения пикапа

        [SerializeField] private SkinMeshAnimator _animator;

        /// <summary>
        /// Extra wait per queue index before arriving; index 2 with 1 second starts after 2
        /// seconds.
        /// </summary>
        [SerializeField] private float _arriveDelay = 1f;
        [SerializeField] private float _arrivalDist = 5f; // Минимального расстояние между пикапами (в т.ч. в очреди и их диаметр)

        /// <summary>
        /// Turn rate used while steering toward each route point.
        /// </summary>
        [SerializeField] private float _degreesPerSec = 5f;

        [SerializeField] [CanBeNull] private GameObjectData[] _cargo;

        [SerializeField] private float _speed;
        /// <summary>
        /// Seconds to decelerate linearly from _speed to zero; it also sets how far before the stop
        /// point braking begins.
        /// </summary>
        [SerializeField] private float _slowDownTime;
        [SerializeField] private float _speedUpTime;

        /// <summary>
        /// Extra wait per queue index before departing.
        /// </summary>
        [SerializeField] private float _departDelay = 1f;
        /// <summary>
        /// Seconds after departure starts until the pickup is destroyed by timer.
        /// </summary>
        [SerializeField] private float _departureTime = 5f;

        private bool _collected;
        private bool _departing;
        /// <summary>
        /// Set by Depart; while still arriving it is checked again at the end of the route.
        /// </summary>
        private bool _readyToDepart;
        /// <summary>
        /// When false and departure is requested, the pickup keeps full speed through the final
        /// points instead of braking.
        /// </summary>
        private bool _needToStop;

        /// <summary>
        /// Index in _realPath of the point currently steered toward.
        /// </summary>
        private int _targetIndex;
        private int _index;

        private float _currentSpeed;

        /// <summary>
        /// Route copied from the path with its last point replaced by three approach points ending
        /// at the queue slot.
        /// </summary>
        private List<Vector3> _realPath;
        private Vector3 _departureDirection;

        private CanCollectTributeChecker _canCollectTributeChecker;

        public event Action<PickupView, string[]> Collect;
        public event Action<IEnumerable<string>> StorageFilled;
        public ResourceEffectsController ResourceEffectsController { get; private set; }

        public IEnumerable<string> ResourceTypes { get; set; }

        public bool Arriving { get; private set; }
        public bool Slowdown { get; private set; }

        [Serializable]
        private class GameObjectData
        {
            public string Resource;
            public GameObject GameObject;
        }

        /// <summary>
        /// Returns false when nothing can be collected; otherwise splits the requested resources
        /// into those that fit and those that would overfill storage.
        /// </summary>
        public delegate bool CanCollectTributeChecker(IEnumerable<string> resources, out IEnumerable<string> collectableResources, out IEnumerable<string> overfilledResources);

        private void Awake()
        {
            ResourceEffectsController = GetComponent<ResourceEffectsController>();
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }

        public void SetData(Behaviours.EffectsController fxController, CanCollectTributeChecker storageChecker)
        {
            _canCollectTributeChecker = storageChecker;
            ResourceEffectsController.SetFxController(fxController);
        }

        public void Arrive(TransportPath path, string[] resTypes, int index, bool instantly)
        {
            if (path == null)
            {
                throw new Exception("Path isn't defined");
            }

            _collected = false;
            ResourceTypes = resTypes;

            _index = index;
            _departureDirection = path.DepartureDirection;

            _realPath = new List<Vector3>();

            var points = path.GetPath();
            // The last path point is dropped here and replaced below by the approach points, so
            // the path needs at least two points.
            for (var i = 0; i < points.Length - 1; i++)
            {
                _realPath.Add(points[i]);
            }
          
            // Distance covered while braking linearly from _speed to zero, at average speed
            // _speed/2; speed 10 and 2 seconds give 10 units.
            var distToStop = _speed * _slowDownTime / 2;
            var dir = (points[points.Length - 1] - points[points.Length - 2]).normalized;
            // Each queue index moves the stop back along the last segment; index 2 with
            // _arrivalDist 5 stops 10 units before the path end.
            var stopPoint = points[points.Length - 1] - dir * _arrivalDist * index;
            _realPath.Add(stopPoint - dir * distToStop);
            // Intermediate point at 30% of the braking distance; reaching it plays the Stop
            // animation.
            _realPath.Add(stopPoint - dir * distToStop * 0.3f);
            _realPath.Add(stopPoint);

            SetCargoEnable(true);

            if (instantly)
            {               
                transform.position = _realPath[_realPath.Count - 1];
                transform.rotation = Quaternion.LookRotation(dir);
               
                ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                PlayAnimation(AnimationType.Idle, true);
            }
            else
            {
                _targetIndex = 1;
                transform.position = _realPath[0];
                // Movement does not start here: Update moves the pickup only after
                // OnArrivingStarted sets Arriving.
                transform.rotation = Quaternion.LookRotation(Vector3.left);

                StartCoroutine(OnArrivingStarted(index * _arriveDelay));
            }
        }

        private void SetCargoEnable(bool enable)
        {
            foreach (var gameObjectData in _cargo)
            {
                // A cargo object is shown only when enabled and its resource is among
                // ResourceTypes.
                gameObjectData.GameObject.SetActive(enable && ResourceTypes.Contains(gameObjectData.Resource));
            }
        }

        public void Depart(int index, bool needToStop)
        {
            _readyToDepart = true;
            _needToStop = needToStop;

            // While arriving, Update starts the departure when the route ends.
            if (!Arriving)
            {
                StartCoroutine(OnDepartingStarted(index*_departDelay));
            }
        }

        public bool Collected
        {
            get { return _collected; }
            set
            {
                _collected = value;

                // Cargo is hidden once collected, and shown again together with the resource
                // effect when reset.
                SetCargoEnable(!_collected);

                if (!_collected)
                {
                    ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                }
            }
        }

        private void PlayAnimation(AnimationType type, bool useRandomStart = false)
        {
            if (_animator.HasAnimation(type))
            {
                // The last argument is true whenever the current game state is not a location.
                _animator.PlayAnimation(type, null, useRandomStart, !GameStateManager.GameState.IsLocation);
            }
        }

        IEnumerator OnArrivingStarted(float delay)
        {
            yield return new WaitForSeconds(delay);

            Arriving = true;
            PlayAnimation(AnimationType.Arrival);
        }

        IEnumerator OnDepartingStarted(float delay)
        {
            yield return new WaitForSeconds(delay);

            PlayAnimation(AnimationType.Departure);

            _departing = true;

            // Leaving plays after the speed-up time, and the destroy timer runs in parallel with
            // movement in Update.
            StartCoroutine(OnSpeedingUpEnded());
            StartCoroutine(OnMovedAway());
        }

        IEnumerator OnSpeedingUpEnded()
        {
            yield return new WaitForSeconds(_speedUpTime);
            PlayAnimation(AnimationType.Leaving);            
        }

        IEnumerator OnMovedAway()
        {
            yield return new WaitForSeconds(_departureTime);
            DestroyPickup();
        }

        private void DestroyPickup()
        {
            _departing = false;
            Destroy(gameObject);
        }

        public void OnClicked()
        {
            if (Collected)
            {
                return;
            }

            // The effect is removed first; on refusal it comes back only after _minEffectDelay.
            ResourceEffectsController.DestroyEffect(EffectType.Resource, ResourceTypes);

            IEnumerable<string> collectableResources;
            IEnumerable<string> overfilledResources;

            if (!_canCollectTributeChecker(ResourceTypes, out collectableResources, out overfilledResources))
            {
                StartCoroutine(OnEffectDelayOver());
            }
            else
            {
                // With any overfilled resource the pickup stays uncollected, yet Collect still
                // gets the part that fits, so it can be clicked again.
                if (overfilledResources.Count() <= 0)
                {
                    Collected = true;
                }

                if (Collect != null)
                {
                    Collect(this, collectableResources.ToArray());
                }
            }

            // Raised after every click that passes the Collected check, refused or not, with
            // whatever overfilled list the checker returned.
            if (StorageFilled != null)
            {
                StorageFilled(overfilledResources);
            }
        }

        private IEnumerator OnEffectDelayOver()
        {
            yield return new WaitForSeconds(_minEffectDelay);
            ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
        }

        void OnDestroy()
        {
            // Clearing subscribers and unsubscribing from the static event stops the game state
            // manager from calling back into a destroyed object.
            StorageFilled = null;
            Collect = null;
            _canCollectTributeChecker = null;
            GameStateManager.GameStateChanged -= OnGameStateChanged;
        }

        private void Update()
        {
            // Squared length of one frame's step at full speed, compared with squared distances to
            // avoid square roots; speed 10 at 0.02 seconds gives 0.04, so a point counts as
            // reached within 0.2 units.
            var frameSpeed = Time.deltaTime * Time.deltaTime * _speed * _speed;

            if (Arriving)
            {                                                            
                var dir = _realPath[_targetIndex] - transform.position;
                if (dir.sqrMagnitude > frameSpeed)
                {                                       
                    // While slowing, speed drops by _speed/_slowDownTime per second; movement
                    // below is clamped at _minSpeed so the pickup never stalls short of the point.
                    _currentSpeed = !Slowdown ? _speed : _currentSpeed - Time.deltaTime * _speed / _slowDownTime;
                                
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir),
                        _degreesPerSec * Time.deltaTime);

                    // Moves along the current facing rather than straight at the target, so turns
                    // are smoothed by the rotation limit.
                    var direction = transform.rotation*Vector3.forward;
                    transform.position += direction.normalized*Mathf.Max(_currentSpeed, _minSpeed)*Time.deltaTime;
                }
                else
                {
                    if (_targetIndex < _realPath.Count - 1)
                    {
                        if (!_readyToDepart || _needToStop)
                        {
                            // With Count = n, reaching point n-3, the start of the braking
                            // distance, turns on slowdown; assigning for earlier points keeps it
                            // off until then.
                            Slowdown = _targetIndex >= _realPath.Count - 3;
                          
                            if (_targetIndex >= _realPath.Count - 2)
                            {                      
                                PlayAnimation(AnimationType.Stop);
                            }
                        }

                        ++_targetIndex;
                    }
                    else
                    {
                        // End of route at the stop point.
                        Arriving = false;
                        _currentSpeed = 0;

                        if (!Collected)
                        {
                            ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                        }                                               
                        else if(_readyToDepart)
                        {
                            // A pickup that passed through without braking keeps driving with no
                            // departure animation or delay; one that stopped goes through Depart,
                            // which now starts the coroutine because Arriving is false.
                            if (!Slowdown)
                            {
                                _departing = true;
                                Arriving = false;                                        
                                StartCoroutine(OnMovedAway());
                            }
                            else
                            {
                                Depart(_index, false);
                            }
                        }

                        Slowdown = false;                   
                    }                                                                           
                }                               
            }

            if (_departing)
            {
                // _departureDirection does not change, so a direction shorter than one frame's
                // step destroys the pickup at once; otherwise the timer from OnMovedAway ends it.
                if (_departureDirection.sqrMagnitude > frameSpeed)
                {          
                    transform.position += _departureDirection.normalized * _speed * Time.deltaTime;                                     
                }
                else
                {
                    DestroyPickup();                    
                }
            }
        }

        private void OnGameStateChanged([CanBeNull] GameState state)
        {
            // Sound is muted when there is no state or the state is not a location.
            _animator.SetMuteSound(state == null || !state.IsLocation);
        }
    }
}
