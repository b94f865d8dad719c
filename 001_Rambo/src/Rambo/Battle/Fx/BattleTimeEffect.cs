/*
 * Runs a timed battle effect whose length comes from the action data named by DefId. Init converts
 * the action's delay and duration from milliseconds to seconds. StartEffect turns the particles
 * on, starts the effect after the delay, and schedules when emission stops and when the effect is
 * removed. Update drives a progress bar between those points. StopEffect deactivates the object,
 * which IsComplete reports as finished, and subclasses hook in through OnEffectStarted and
 * OnEffectStopped.
 */
using UnityEngine;
using System.Collections;
using rambo.battle;
using haxe.root;
using Rambo.Fx;
using Rambo.Common;

namespace Rambo.Battle.Fx
{
    public abstract class BattleTimeEffect : BattleEffect
    {
        ParticleSystem[] _particles = new ParticleSystem[0];
        MeshParticlesAnimator[] _meshParticles = new MeshParticlesAnimator[0];

        [SerializeField]
        private BattleProgressEffect _progressEffect;
        protected float _timeToDie;
        float _startDelay;
        float _startTime;
        float _duration;

        protected abstract string DefId { get; }

        public override void Init(State state, Array args)
        {
            base.Init(state, args);

            if (_progressEffect == null)
            {
                _progressEffect = GetComponentInChildren<BattleProgressEffect>();
            }

			_particles = gameObject.GetComponentsInChildren<ParticleSystem>(true);
			_meshParticles = gameObject.GetComponentsInChildren<MeshParticlesAnimator>(true);

            var actionDef = state.defs.actions.get(DefId) as ActionDef;
            var action = state.actions.get(DefId) as AbilStats;

            // A missing action gives zero duration; with a 3000 ms duration and a 500 ms delay,
            // _timeToDie becomes 3.5 seconds.
            _duration = (action == null) ? 0 : action.duration;
            _duration /= 1000;
            // The start time is taken in Init, so Progress and Update measure from Init rather
            // than from StartEffect.
            _startTime = Time.time;
            _startDelay = actionDef.delay / 1000f;

            _timeToDie = _duration + _startDelay;
        }

        public override void StartEffect()
        {
            // Запуск тряски камеры разнесен по времени для происходящего на экране.
            // Для этого в OnEffectStarted переопределяется корутина. 
            // Чтобы это все работало, сохраненное значение _cameraShake принудительно сбрасывается
            // в начале стартовой процедуры. 
            bool temp = _cameraShake;
            _cameraShake = false;
            base.StartEffect();
            _cameraShake = temp;

            gameObject.SetActive(true);
			
			foreach(var mp in _meshParticles)
				mp.BeginAnimation();
			foreach(var mp in _particles)
				mp.enableEmission = true;
            
            if (_startDelay > 0)
            {
                StartCoroutine(WaitAndStart(_startDelay));
            }
            else
            {
                OnEffectStarted();
            }
            
            // When the total time is zero, neither the emission stop nor the removal is scheduled,
            // so the effect stays until StopEffect is called from outside.
            if (_timeToDie > 0)
            {
				// Mesh animators end one second before removal, and only when the total time
				// exceeds one second.
				foreach(var mp in _meshParticles)
				{
					if(_timeToDie > 1)
                    	StartCoroutine(StopEmission(mp, _timeToDie - 1));
				}
				// Each particle system stops emitting its startLifetime before removal so that
				// emitted particles can finish. With 3.5 s in total and a 1.5 s lifetime, emission
				// stops at 2 s; if the lifetime is not shorter than the total, emission runs until
				// the object deactivates.
				foreach(var mp in _particles)
				{
					if(_timeToDie > mp.startLifetime)
                    	StartCoroutine(StopEmission(mp, _timeToDie - mp.startLifetime));
				}

                StartCoroutine(WaitAndRemove(_timeToDie));
            }
        }

        private IEnumerator StopEmission(ParticleSystem particles, float delay)
        {
            yield return new WaitForSeconds(delay);
            particles.enableEmission = false;
		}

        private IEnumerator StopEmission(MeshParticlesAnimator meshParticles, float delay)
        {
            yield return new WaitForSeconds(delay);
            meshParticles.EndAnimation();
		}

        public override void StopEffect()
        {
            base.StopEffect();
            OnEffectStopped();
            gameObject.SetActive(false);
        }

        public override bool IsComplete
        {
            get
            {
                return !gameObject.activeSelf;
            }
        }

        IEnumerator WaitAndStart(float delay)
        {
            yield return new WaitForSeconds(delay);
            OnEffectStarted();
        }

        IEnumerator WaitAndRemove(float delay)
        {
            yield return new WaitForSeconds(delay);
            StopEffect();
        }

        protected virtual void OnEffectStarted()
        {
            if (_cameraShake)
            {
                CameraManager.Instance.ActiveCamera.GetComponent<CameraShake>().BeginShake(); 
            }

            if(_progressEffect != null)
            {
                _progressEffect.gameObject.SetActive(true);
            }

            PlaySound(SoundType.StartAfferDelay);
        }

        protected virtual void OnEffectStopped()
        {
        }

        /// <summary>
        /// Fraction of the duration elapsed since the delay ended: negative during the delay, 0.5
        /// halfway through, and above 1 after the end.
        /// </summary>
        protected float Progress
        {
            get
            {
                return (float)(Time.time - (_startDelay + _startTime)) / _duration;    
            }
        }

        protected virtual void Update()
        {
            if (_progressEffect == null)
            {
                return;
            }

            // The bar shows the remaining share, so with a 4 s duration it is set to 0.75 one
            // second after the delay. It only runs once OnEffectStarted has shown the bar, and it
            // hides the bar when progress reaches 1.
            float progress = (float)(Time.time - (_startDelay + _startTime)) / _duration;
            if (progress > 0 && _progressEffect.gameObject.activeSelf)
            {
                if (progress < 1)
                {
                    _progressEffect.SetProgress(1 - progress);
                }
                else
                {
                    _progressEffect.gameObject.SetActive(false);
                }
            }
        }
    }
}
