/*
 * Plays each sound on an AudioSource added to this GameObject and tracks it in one list until Stop
 * removes the sound and destroys its source. Muting combines two inputs: a per-sound flag from
 * Play or Mute, and a shared mask of muted tags from MuteByTags that also applies to sounds
 * started later. Unity calls Update each frame, and Update advances fades and play timers, ends
 * non-looped sounds and runs fade callbacks.
 */
namespace Elravan.Audio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Plays sounds on AudioSources of its own GameObject. Each sound carries tags (bit flags of
    /// Options.Tags) by which it can be found, muted or stopped. A sound that does not loop ends
    /// once its clip's length has passed, and its finish callback runs.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Length of a fade-out in seconds; over it the volume falls linearly from the sound's
        /// start volume to zero.
        /// </summary>
        private const float FadeoutTime = 0.5f;

        /// <summary>
        /// Sounds in start order, so the FirstOrDefault searches find the oldest match.
        /// </summary>
        private readonly List<Sound> _sounds = new List<Sound>();

        /// <summary>
        /// Bits of the tags muted by MuteByTags; a sound is tag-muted when any of its tag bits is
        /// in this mask.
        /// </summary>
        private int _mutedTags;

        public static class Options
        {
            public static class Tags
            {
                public const int SOUND = 1;

                public const int MUSIC = 2;

                public const int CHEST = 4;

                /// <summary>
                /// Jingles are music too, so muting music mutes them.
                /// </summary>
                public const int JINGLES = MUSIC | 8;
            }
        }

        public void Play(string name, AudioClip clip, int tags, float volume, bool looped, bool muted, int priority, Action<string> onFinished)
        {
            var source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.loop = looped;
            source.priority = priority;
            // The tag mask is applied at start, so a sound started while music is muted starts
            // silent.
            source.mute = muted || (tags & _mutedTags) != 0;
            source.Play();

            _sounds.Add(new Sound
            {
                Name = name,
                Tags = tags,
                Source = source,
                Muted = muted,
                Volume = volume,
                OnFinished = onFinished
            });
        }

        public bool IsPlaying(string name)
        {
            return _sounds.Any(s => s.Name == name);
        }

        public bool IsPlayingByTags(int tags)
        {
            return _sounds.Any(s => (s.Tags & tags) != 0);
        }

        public void StopFirst(string name, bool loopedOnly)
        {
            var sound = _sounds.FirstOrDefault(s => s.Name == name && (!loopedOnly || s.Source.loop));
            if (sound != null)
            {
                Stop(sound);
            }
        }

        public void StopByTags(int tags)
        {
            // ToList copies the matches first, because Stop removes from the list being searched.
            foreach (var sound in _sounds.Where(s => (s.Tags & tags) != 0).ToList())
            {
                Stop(sound);
            }
        }

        /// <summary>
        /// Fades the first sound with the tags out and stops it, then calls done; done runs at once
        /// when no such sound plays.
        /// </summary>
        public void StopFirstByTagsWithFadeout(int tags, Action done)
        {
            // Sounds already fading are skipped, so repeated calls fade out successive sounds.
            var sound = _sounds.FirstOrDefault(s => (s.Tags & tags) != 0 && s.FadeDone == null);
            if (sound == null)
            {
                done();
                return;
            }

            sound.FadeDone = done;
        }

        public void Mute(string name, bool mute)
        {
            foreach (var sound in _sounds.Where(s => s.Name == name))
            {
                sound.Muted = mute;
                // The sound's own flag is stored apart from the tag mask, so unmuting tags later
                // does not unmute a sound muted by name.
                sound.Source.mute = mute || (sound.Tags & _mutedTags) != 0;
            }
        }

        public void MuteByTags(int tags, bool mute)
        {
            // Muting sets the bits and unmuting clears them; for example, unmuting JINGLES (10)
            // also clears bit 2, which unmutes plain music.
            _mutedTags = mute ? _mutedTags | tags : _mutedTags & ~tags;
            foreach (var sound in _sounds)
            {
                sound.Source.mute = sound.Muted || (sound.Tags & _mutedTags) != 0;
            }
        }

        private void Update()
        {
            // Iterates over a copy because Stop removes sounds during the loop.
            foreach (var sound in _sounds.ToList())
            {
                if (sound.FadeDone != null)
                {
                    sound.Faded += Time.deltaTime;
                    // For example, 0.2 s into a fade: 1 - 0.2/0.5 = 0.6 of the start volume.
                    sound.Source.volume = sound.Volume * Mathf.Clamp01(1f - sound.Faded / FadeoutTime);
                    if (sound.Faded >= FadeoutTime)
                    {
                        var done = sound.FadeDone;
                        Stop(sound);
                        done();
                    }
                    // A fading sound skips the play timer, so it ends through the fade and its
                    // OnFinished never runs.
                    continue;
                }

                if (sound.Source.loop)
                {
                    continue;
                }

                sound.Played += Time.deltaTime;
                // With no clip the length is 0, and the sound ends on its first Update.
                var length = sound.Source.clip != null ? sound.Source.clip.length : 0f;
                if (sound.Played >= length)
                {
                    Stop(sound);
                    // The callback runs after the sound is removed, so it may start a new sound of
                    // the same name.
                    if (sound.OnFinished != null)
                    {
                        sound.OnFinished(sound.Name);
                    }
                }
            }
        }

        private void Stop(Sound sound)
        {
            _sounds.Remove(sound);
            sound.Source.Stop();
            Destroy(sound.Source);
        }

        private class Sound
        {
            public string Name;

            public int Tags;

            public AudioSource Source;

            public bool Muted;

            public float Volume;

            public float Played;

            public float Faded;

            public Action FadeDone;

            public Action<string> OnFinished;
        }
    }
}
