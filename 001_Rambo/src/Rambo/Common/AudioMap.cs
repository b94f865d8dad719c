/*
 * A serializable lookup from an audio library value to a sound name, kept as an array edited in
 * the inspector. GetSound returns the name from the first matching entry. GetSoundsList gathers
 * every distinct non-empty name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Common
{
	[System.Serializable]
	public class AudioDataEntry
	{
		public Elravan.Audio.AudioLibrary Type;
		public string Sound;
	}

	[System.Serializable]
	public class AudioMap
	{
		#pragma warning disable 649
		[SerializeField]
		private AudioDataEntry[] _audios;
		#pragma warning restore 649
		// editor only
		#pragma warning disable 414
		[SerializeField, HideInInspector]
		private bool _foldout;
		#pragma warning restore 414
		public string GetSound(Elravan.Audio.AudioLibrary type)
		{
			foreach (var au in _audios)
			{
				if (au.Type == type)
				{
					return au.Sound;
				}
			}

			// Reached only when no entry matches: the error is logged and the caller receives
			// null.
			Debug.LogError("No audios with type: " + type);

			return null;
		}


		public HashSet<string> GetSoundsList()
		{
			// The HashSet drops duplicates when several types share one sound.
			var result = new HashSet<string>();
			foreach (var audio in _audios)
			{
				if (!string.IsNullOrEmpty(audio.Sound))
				{
					result.Add(audio.Sound);
				}
			}
			return result;
		}
	}
}
