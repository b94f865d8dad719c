using Elravan.Audio;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// MusicSystem over AudioSystem as the game drives it: the location's music, a jingle over it.
    /// </summary>
    [Collection("Framework globals")]
    public class MusicSystemTests
    {
        private static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void JingleReplacesTheLocationMusicWhichThenComesBack()
        {
            // A music system of its own: a game run by another test may have left a jingle unfinished.
            typeof(MusicSystem).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, System.Activator.CreateInstance(typeof(MusicSystem), true));
            var audio = AudioSystem.Instance;
            // A game started by another test may have left its start jingle unfinished: let one play out.
            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_start);
            RunFrames(Mathf.CeilToInt(0.5f / EngineLoop.FrameLength) + 3);
            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
            Assert.True(audio.IsSoundPlaying("Audio/music_base"));

            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_win);
            // The music fades out before the jingle; a track asked for meanwhile waits for it.
            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_battle);
            Assert.False(audio.IsSoundPlaying("Audio/music_battle"));
            RunFrames(Mathf.CeilToInt(0.5f / EngineLoop.FrameLength) + 1);
            Assert.False(audio.IsSoundPlaying("Audio/music_base"));

            RunFrames(2);
            Assert.True(audio.IsSoundPlaying("Audio/music_battle"));
            Assert.False(audio.IsSoundPlaying("Audio/jingle_win"));

            // After the battle's jingle no music is asked for, so none comes back.
            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_loose);
            MusicSystem.Instance.PlayMusic(null);
            RunFrames(Mathf.CeilToInt(0.5f / EngineLoop.FrameLength) + 3);
            Assert.False(audio.IsSoundPlaying("Audio/music_battle"));
            Assert.False(audio.IsSoundPlaying("Audio/jingle_loose"));
        }
    }
}
