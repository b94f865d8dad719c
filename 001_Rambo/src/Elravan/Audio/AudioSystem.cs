namespace Elravan.Audio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Resources;
    using UnityEngine;

    /// <summary>
    /// The game's sounds: clips come from the audio bundles of the ResourceStorage, music and
    /// jingles straight from the Resources folder. Which tags are muted is kept in PlayerPrefs.
    /// </summary>
    public class AudioSystem
    {
        private const string MutedTagsKey = "audio_muted_tags";

        private static AudioSystem _instance;

        private readonly Dictionary<string, List<string>> _bundles = new Dictionary<string, List<string>>();

        private readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

        private SoundManager _soundManager;

        private int _mutedTags;

        private AudioSystem()
        {
            _mutedTags = PlayerPrefs.GetInt(MutedTagsKey, 0);
        }

        public static AudioSystem Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AudioSystem();
                }

                return _instance;
            }
        }

        private SoundManager Manager
        {
            get
            {
                if (_soundManager == null)
                {
                    var go = new GameObject("SoundManager");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _soundManager = go.AddComponent<SoundManager>();
                    _soundManager.MuteByTags(_mutedTags, true);
                }

                return _soundManager;
            }
        }

        /// <summary>
        /// The asset name of a library entry: its name in lower case, such as "music_base".
        /// </summary>
        public string GetAssetNameFromLibrary(AudioLibrary name)
        {
            return name.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// The sound of collecting a resource, such as "sound_collect_iron" for "iron".
        /// </summary>
        public string GetCollectResourceSoundFromLibrary(string resource)
        {
            AudioLibrary name;
            if (!Enum.TryParse("Sound_collect_" + resource, true, out name))
            {
                name = AudioLibrary.Sound_collect_product;
            }

            return GetAssetNameFromLibrary(name);
        }

        /// <summary>
        /// Loads the clips of an audio bundle; onLoaded gets their names.
        /// </summary>
        public void LoadBundle(string bundle, Action<List<string>> onLoaded)
        {
            ResourceStorage.Instance.LoadBundle(bundle, name =>
            {
                var names = ResourceStorage.Instance.GetBundleResourcesList(bundle);
                foreach (var clipName in names)
                {
                    var resource = ResourceStorage.Instance.Get<AudioClip>(clipName);
                    _clips[clipName] = resource.Asset;
                    resource.Dispose();
                }

                _bundles[bundle] = names;
                if (onLoaded != null)
                {
                    onLoaded(names);
                }
            }, null);
        }

        public void UnloadBundle(string bundle)
        {
            List<string> names;
            if (!_bundles.TryGetValue(bundle, out names))
            {
                return;
            }

            _bundles.Remove(bundle);
            foreach (var name in names)
            {
                _clips.Remove(name);
            }

            ResourceStorage.Instance.UnLoadBundle(bundle);
        }

        public void PlaySound(AudioLibrary name, int priority = 0)
        {
            PlaySound(GetAssetNameFromLibrary(name), priority);
        }

        public void PlaySound(string name, int priority)
        {
            PlaySound(name, 1f, false, false, priority);
        }

        /// <summary>
        /// Plays a clip of a loaded audio bundle; a name no loaded bundle holds is skipped. With
        /// single the sound does not start while one of the same name plays.
        /// </summary>
        public void PlaySound(string name, float volume = 1f, bool looped = false, bool muted = false, int priorityLvl = 0, bool single = false)
        {
            AudioClip clip;
            if (name == null || !_clips.TryGetValue(name, out clip))
            {
                Debug.LogWarning("Sound is not loaded: " + name);
                return;
            }

            if (single && Manager.IsPlaying(name))
            {
                return;
            }

            Manager.Play(name, clip, SoundManager.Options.Tags.SOUND, volume, looped, muted, priorityLvl, null);
        }

        /// <summary>
        /// Plays a clip read from the Resources folder by its path, such as "Audio/music_base";
        /// onFinished gets the name when a sound that does not loop has ended.
        /// </summary>
        public void LoadAndPlaySound(string name, int tags, bool looped, bool muted, int priorityLvl, bool single, Action<string> onFinished)
        {
            if (single && Manager.IsPlaying(name))
            {
                return;
            }

            var clip = UnityEngine.Resources.Load<AudioClip>(name);
            Manager.Play(name, clip, tags, 1f, looped, muted, priorityLvl, onFinished);
        }

        public bool IsSoundPlaying(string name)
        {
            return _soundManager != null && _soundManager.IsPlaying(name);
        }

        public void StopSoundLoop(string name)
        {
            Manager.StopFirst(name, true);
        }

        public void StopFirstSoundWithName(string name)
        {
            Manager.StopFirst(name, false);
        }

        public void StopSoundsByTags(int tags)
        {
            Manager.StopByTags(tags);
        }

        public void StopFirstSoundByTagsWithFadeout(int tags, Action done)
        {
            Manager.StopFirstByTagsWithFadeout(tags, done);
        }

        public void MuteSound(string name, bool mute)
        {
            Manager.Mute(name, mute);
        }

        /// <summary>
        /// Mutes or unmutes the sounds with the tags, now and later, and remembers it; with stop
        /// the muted sounds that play now are stopped too.
        /// </summary>
        public void MuteSoundByTags(int tags, bool mute, bool stop)
        {
            _mutedTags = mute ? _mutedTags | tags : _mutedTags & ~tags;
            PlayerPrefs.SetInt(MutedTagsKey, _mutedTags);
            PlayerPrefs.Save();

            Manager.MuteByTags(tags, mute);
            if (mute && stop)
            {
                Manager.StopByTags(tags);
            }
        }

        public bool IsMuteByTags(int tags)
        {
            return (_mutedTags & tags) == tags;
        }
    }
}
