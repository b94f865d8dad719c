/*
 * Drives a tutorial character through two optional animators: one restarts the "In" or "Out"
 * appear states, the other plays behaviour clips that cross-fade back after a given duration to
 * the state captured in Awake. Each method skips its work when its animator is not set.
 */
using UnityEngine;
using System.Collections;
using Elravan.Gui;
using Rambo;

namespace Rambo.Gui.Controllers
{
	public class TutorialNpc : MonoBehaviour
	{
		public enum NpcLocation
		{
			Left,
			Middle,
			Right
		}
		
		private const string _inAnimationName = "In";
		private const string _outAnimationName = "Out";
		
		[SerializeField] private Animator _animationAppear;
		[SerializeField] private Animator _animationBehaviour;
		[SerializeField] private NpcLocation _npcLocation = NpcLocation.Left;
		
		private int _defaultAnimation;
		private IEnumerator _timerAnimationFinish;
		private float _fadeLength = 0.5f;

		void Awake()
		{
			if( _animationBehaviour != null )
			{
				// Records the layer-0 state playing at Awake as the idle state that OnPlayFinish
				// returns to.
				_defaultAnimation = _animationBehaviour.GetCurrentAnimatorStateInfo(0).nameHash;
			}
		}

		public void PlayAnimation( string name, float duration, float fadeLength)
		{
			if( _animationBehaviour != null )
			{
				_animationBehaviour.CrossFade( name, fadeLength );
				// The previous timer is stopped, so only the latest clip's timer triggers the
				// return to idle.
				this.StopBehaviourTimer( ref _timerAnimationFinish );
				_timerAnimationFinish = this.StartBehaviourTimer( duration, false, true, OnPlayFinish );
			}
		}
		
		public void OnPlayFinish()
		{
			if (_animationBehaviour != null)
			{
				// Uses the fixed 0.5 second fade, not the fadeLength given to PlayAnimation.
				_animationBehaviour.CrossFade(_defaultAnimation, _fadeLength);
			}
		}

		public void PlayShowAnimation()
		{
			if( _animationAppear != null )
			{
				_animationAppear.Play( _inAnimationName, 0, 0 );
			}
		}
		
		public void PlayHideAnimation()
		{
			if( _animationAppear != null )
			{
				_animationAppear.Play( _outAnimationName, 0, 0 );
			}
		}
		
		/// <summary>
		/// Both timings return a fixed 0.5 and are not read from the clips.
		/// </summary>
		public float GetShowAnimationTime()
		{
			return 0.5f;
		}
		
		public float GetHideAnimationTime()
		{
			return 0.5f;
		}

		public NpcLocation GetNpcLocation()
		{
			return _npcLocation;
		}
	}
}
