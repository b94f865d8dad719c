/*
 * Keeps one looping music track and lets a one-shot jingle interrupt it. PlayMusic always
 * remembers the requested track name, even when it cannot play it yet. PlayJingle sets a flag that
 * blocks PlayMusic and fades the music out before the jingle starts. When the jingle finishes, its
 * callback clears the flag and calls Resume, which restarts the last remembered track.
 */
namespace Elravan.Audio
{
    using Rambo;
    using UnityEngine;

    public class MusicSystem
    {
        private static volatile MusicSystem _instance;

        private string _currentMusicName;

        private bool _jinglePlaying;

        static MusicSystem()
        {
            _instance = new MusicSystem();
	}

        public static MusicSystem Instance {
            get {
                return _instance;
		}
        }

        public void PlayMusic(AudioLibrary name)
        {
            var assetName = "Audio/" + AudioSystem.Instance.GetAssetNameFromLibrary(name);
            // None entries are ignored, even though the asset name has already been looked up.
            if(name != AudioLibrary.None)
            {
                PlayMusic(assetName);	
	        }
        }
        
        public void PlayMusic(string name)
        {
            // The name is stored before the early return, so a track requested during a jingle is
            // the one Resume plays afterwards. A null name is stored too, which leaves Resume with
            // nothing to play.
            _currentMusicName = name;
            if(_jinglePlaying || name == null)
            {
                return;
            }
            // Asking for the track that is already playing changes nothing, so repeated calls do
            // not restart the loop.
            if(!AudioSystem.Instance.IsSoundPlaying(name))
            {
                AudioSystem.Instance.StopSoundsByTags(SoundManager.Options.Tags.MUSIC);
                AudioSystem.Instance.LoadAndPlaySound(name, SoundManager.Options.Tags.MUSIC, true, false, 6, true, null);
	        }
        }

        public void Resume()
        {
            if(_currentMusicName != null)
            {
                PlayMusic(_currentMusicName);
            }
        }

        public void Stop(string name)
        {
            AudioSystem.Instance.StopFirstSoundWithName(name);
        }

        public void PlayJingle(AudioLibrary name)
        {
            var assetName = "Audio/" + AudioSystem.Instance.GetAssetNameFromLibrary(name);
            if(name != AudioLibrary.None)
            {
                PlayJingle(assetName);
            }
        }

        public void PlayJingle(string name)
        {
            _jinglePlaying = true;
            // The jingle is only loaded inside the fade-out callback. The nested completion
            // callback then unblocks music and calls Resume, in that order, because Resume goes
            // through PlayMusic, which returns early while the flag is set.
            AudioSystem.Instance.StopFirstSoundByTagsWithFadeout(SoundManager.Options.Tags.MUSIC, () => AudioSystem.Instance.LoadAndPlaySound(name,  SoundManager.Options.Tags.JINGLES, false, false, 0, true, finishName => {
                _jinglePlaying = false;
                Resume();
	        }));
        }
    }
}
