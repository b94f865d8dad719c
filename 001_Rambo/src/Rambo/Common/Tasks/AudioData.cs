/*
 * Unity component that plays sounds from its serialized AudioMap through the shared AudioSystem.
 */
using System.Collections.Generic;
using Elravan.Audio;
using UnityEngine;

namespace Rambo.Common.Tasks
{
    public class AudioData : MonoBehaviour {
			
        [SerializeField]
        private AudioMap _audioMap;

        public void Play(AudioLibrary type, AudioPriority priority = AudioPriority.Default)
        {
            var sound = _audioMap.GetSound(type);
            // A type with no sound in the map is ignored; the priority is passed as its int value.
            if(sound != null)
                AudioSystem.Instance.PlaySound(sound, priority: (int)priority);
        }
        
        public HashSet<string> GetSoundsList()
        {
            return _audioMap.GetSoundsList();
        }
    }
}
