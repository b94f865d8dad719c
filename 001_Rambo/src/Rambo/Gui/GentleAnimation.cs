using System;
using System.Collections;
using UnityEngine;

namespace Rambo.Gui
{
	/// <summary>
	/// Plays one of its clips (by index or name) and reports when it has played: the done callback
	/// gets the clip name at the end, the one set by SetOnPercentPlayed at that share of the clip.
	/// A clip the component does not have counts as played at once.
	/// </summary>
	public class GentleAnimation : MonoBehaviour
	{
		[SerializeField]
		private AnimationClip[] _clips = new AnimationClip[0];

		private Action<string> _onPercentPlayed;
		private float _percent;
		private Coroutine _playing;

		public void SetOnPercentPlayed(Action<string> callback, float percent)
		{
			_onPercentPlayed = callback;
			_percent = percent;
		}

		public void PlayClipByIndex(int index, Action<string> done)
		{
			Play(index >= 0 && index < _clips.Length ? _clips[index] : null, null, done);
		}

		public void Play(string clipName, Action<string> done)
		{
			Play(Array.Find(_clips, clip => clip != null && clip.name == clipName), clipName, done);
		}

		private void Play(AnimationClip clip, string clipName, Action<string> done)
		{
			var name = clip != null ? clip.name : clipName;
			var onPercentPlayed = _onPercentPlayed;
			_onPercentPlayed = null;

			if (_playing != null)
			{
				StopCoroutine(_playing);
				_playing = null;
			}

			if (clip == null || clip.length <= 0f || !gameObject.activeInHierarchy)
			{
				if (onPercentPlayed != null)
				{
					onPercentPlayed(name);
				}
				if (done != null)
				{
					done(name);
				}
				return;
			}

			_playing = StartCoroutine(PlayRoutine(clip, onPercentPlayed, _percent, done));
		}

		private IEnumerator PlayRoutine(AnimationClip clip, Action<string> onPercentPlayed, float percent, Action<string> done)
		{
			var animation = GetComponent<Animation>();
			if (animation != null)
			{
				if (animation.GetClip(clip.name) == null)
				{
					animation.AddClip(clip, clip.name);
				}
				animation.Play(clip.name);
			}

			float played = 0f;
			while (played < clip.length)
			{
				played += Time.deltaTime;
				if (onPercentPlayed != null && played >= clip.length * percent)
				{
					onPercentPlayed(clip.name);
					onPercentPlayed = null;
				}
				yield return null;
			}

			_playing = null;
			if (onPercentPlayed != null)
			{
				onPercentPlayed(clip.name);
			}
			if (done != null)
			{
				done(clip.name);
			}
		}
	}
}
