/*
 * Plays a scripted effect through one or two mesh animators. StartEffect restarts the effect if it
 * is running, activates the object and begins both animators, and StopEffect ends them. When the
 * main animator reports done, the effect is marked idle, and if _disableOnDone is set the object
 * is deactivated, which lets BattleEffectManager pool lookups treat it as free again.
 */
using System;
using UnityEngine;

namespace Rambo.Battle
{
    public class BattleEffectMesh : Fx.BattleEffect 
    {
        [SerializeField]
        protected Visualization.EffectMeshAnimator _meshAnimator;

        [SerializeField]
        protected Visualization.EffectMeshAnimator _extraMeshAnimator;

        [SerializeField]
        private bool _disableOnDone;

		private bool _effectEnabled;


		/// <summary>
		/// Subscribes to the main animator's completion event; OnDestroy removes the subscription.
		/// </summary>
		public override void Init(rambo.battle.State state, haxe.root.Array args)
		{
			base.Init(state, args);
			if (_meshAnimator != null)
			{
				_meshAnimator.OnDone += OnAnimDone;
			}
		}

		public override void StartEffect()
		{
			base.StartEffect();

			if (_effectEnabled)
			{
				StopEffect();
			}

			if (_meshAnimator == null)
			{
				Debug.LogError("BattleEffectMesh has no ShootMeshAnimator Component");
				return;
			}

			gameObject.SetActive(true);
			_effectEnabled = true;
			_meshAnimator.BeginAnimation();
			if (_extraMeshAnimator != null)
			{
				_extraMeshAnimator.BeginAnimation();
			}
		}

		public void OnDestroy()
		{
			if (_meshAnimator != null)
			{
				_meshAnimator.OnDone -= OnAnimDone;
			}
		}

		public override void StopEffect()
		{
			base.StopEffect();

			// Stopping an idle effect logs a warning after the base stop and does nothing else.
			if (!_effectEnabled)
			{
				Debug.LogWarning("BattleEffectMesh.StopEffect called before BattleEffectMesh.StartEffect for : " + name);
				return;
			}

			_meshAnimator.EndAnimation();
			if (_extraMeshAnimator != null)
			{
				_extraMeshAnimator.EndAnimation();
			}

			_effectEnabled = false;
		}

		private void OnAnimDone()
		{
			_effectEnabled = false;
			if (_disableOnDone)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
