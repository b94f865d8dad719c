/*
 * Plays the child EffectMeshAnimator's animation once when the object starts and destroys this
 * GameObject when the animation reports it is done. Destruction for any reason unhooks the
 * animator, raises OnFinish and then clears its subscribers.
 */
using System;
using UnityEngine;
using Rambo.Battle.Visualization;


namespace Rambo.Battle
{
	public class GlobalMapEffectMesh : MonoBehaviour
	{
		public event Action OnFinish;
		protected EffectMeshAnimator _meshAnimator;

		private void Start()
		{
			_meshAnimator = GetComponentInChildren<EffectMeshAnimator>();
			if(_meshAnimator == null)
			{
				Debug.LogError("GlobalMapEffectMesh has no EffectMeshAnimator Component");
				return;
			}

			_meshAnimator.OnDone += OnAnimDone;
			_meshAnimator.BeginAnimation();
		}

		private void OnDestroy()
		{
			if(_meshAnimator != null)
				_meshAnimator.OnDone -= OnAnimDone;
			if(OnFinish != null)
				OnFinish();
			OnFinish = null;
		}

		protected void OnAnimDone()
		{
			Destroy(gameObject);
		}
	}
}
