using Elravan.Audio;
using Elravan.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Battle.View
{
    /// <summary>
    /// Sound settings and playback state for one battle object; the flags stop loops from being
    /// started or stopped twice.
    /// </summary>
    [Serializable]
    public class BattleAudio : IDisposable
    {
        [SerializeField]
        private string _shotSound;
        [SerializeField]
        private string _shotSoundLooped;
        [SerializeField]
        private string _hitSound;

        [SerializeField]
        private string _loopedSelectedSound;
        [SerializeField]
        private Animation _animationLoopedSelectedSound;

        [SerializeField]
        private string _shockSound = "sound_tesla_effect";

        private bool _isSoundLoopedPlaying = false;
        private bool _isSoundLoopedSelectedPlaying = false;
        private bool _isSoundLoopedSelectedMuted = false;
        private bool _isSoundShockPlaying = false;

        private Timer _selectedSoundLoopTimer;

        /// <summary>
        /// Проигрывает звук попадания снаряда
        /// </summary>
        /// <param name="afterDelay">Время через которое пройгрывается звук, в миллисекундах</param>
        public void PlayShotAndHitSound(float afterDelay)
        {
            if (!string.IsNullOrEmpty(_shotSound))
            {
                AudioSystem.Instance.PlaySound(_shotSound);
            }
            if (!string.IsNullOrEmpty(_hitSound))
            {
                Timer.Create(afterDelay / 1000f, () => AudioSystem.Instance.PlaySound(_hitSound), false);
            }
        }

        /// <summary>
        /// Запускает непрерывное проигрывание зацикленного "выстрела" юнита
        /// Вызов метода проигнорируется, если данный звук уже проигрывается
        /// </summary>
        public void PlayShotSoundLooped()
        {
            if (!string.IsNullOrEmpty(_shotSoundLooped) && !_isSoundLoopedPlaying)
            {
                AudioSystem.Instance.PlaySound(_shotSoundLooped, 1, true);
                _isSoundLoopedPlaying = true;
            }
        }

        /// <summary>
        /// Останавливает непрерывное проигрывание зацикленного "выстрела" юнита
        /// Вызов метода проигнорируется, если данный звук уже выключен
        /// </summary>
        public void StopShotSoundLooped()
        {
            if (!string.IsNullOrEmpty(_shotSoundLooped) && _isSoundLoopedPlaying)
            {
                AudioSystem.Instance.StopSoundLoop(_shotSoundLooped);
                _isSoundLoopedPlaying = false;
            }
        }

        /// <summary>
        /// Запускает непрерывное проигрывание звука выделения на карте
        /// </summary>
        public void StartLoopedSelectedSound(bool mute)
        {
            // Any running selection loop is stopped first, so the playing check below passes and a
            // restart is always fresh.
            StopLoopedSelectedSound();
            if (!string.IsNullOrEmpty(_loopedSelectedSound) && _animationLoopedSelectedSound != null && !_isSoundLoopedSelectedPlaying)
            {
                _isSoundLoopedSelectedPlaying = true;
                _isSoundLoopedSelectedMuted = mute;
                AudioSystem.Instance.PlaySound(_loopedSelectedSound, 1, false, _isSoundLoopedSelectedMuted, 0);
                // The selection sound is not looped by the audio system; a repeating timer replays
                // it every animation clip length to stay in step with the animation.
                _selectedSoundLoopTimer = Timer.Create(_animationLoopedSelectedSound.clip.length, () =>
                {
                    AudioSystem.Instance.PlaySound(_loopedSelectedSound, 1, false, _isSoundLoopedSelectedMuted, 0);
                }, true);
            }
        }

        /// <summary>
        /// Останавливает непрерывное проигрывание звука выделения на карте
        /// Вызов метода проигнорируется, если данный звук уже выключен
        /// </summary>
        public void StopLoopedSelectedSound()
        {
            // Also guards against the audio system being gone already, as on shutdown.
            if (!string.IsNullOrEmpty(_loopedSelectedSound) && _isSoundLoopedSelectedPlaying && AudioSystem.Instance != null)
            {
                Timer.DestroyTimer(ref _selectedSoundLoopTimer);
                AudioSystem.Instance.StopFirstSoundWithName(_loopedSelectedSound);
                _isSoundLoopedSelectedPlaying = false;
            }
        }

        /// <summary>
        /// Включает или выключает проигрывание звука выделения на карте без остановки повтора.
        /// Вызов метода проигнорируется, если данный звук уже выключен
        /// </summary>
        public void SetMuteLoopedSelectedSound(bool mute)
        {
            if (!string.IsNullOrEmpty(_loopedSelectedSound) && _isSoundLoopedSelectedPlaying)
            { 
               // Mute state is kept so that later timer replays use the same setting.
               AudioSystem.Instance.MuteSound(_loopedSelectedSound, mute);
                _isSoundLoopedSelectedMuted = mute;
            }
        }

        /// <summary>
        /// Запускает непрерывное проигрывание звука удара молнии
        /// Вызов метода проигнорируется, если данный звук уже проигрывается
        /// </summary>
        public void StartShockSound()
        {
            if (!string.IsNullOrEmpty(_shockSound) && !_isSoundShockPlaying)
            {
                AudioSystem.Instance.PlaySound(_shockSound, looped: true, priorityLvl: 2);
                _isSoundShockPlaying = true;
            }
        }

        /// <summary>
        /// Останавливает непрерывное проигрывание звука удара молнии
        /// Вызов метода проигнорируется, если данный звук уже выключен
        /// </summary>
        public void StopShockSound()
        {
            if (!string.IsNullOrEmpty(_shockSound) && _isSoundShockPlaying)
            {
                 AudioSystem.Instance.StopSoundLoop(_shockSound);
                _isSoundShockPlaying = false;
            }
        }

        public void Dispose()
        {

            // Nothing is stopped when the audio system is gone; the flags stay as they are.
            if (AudioSystem.Instance == null) //при закрытии приложения класс AudioSystem может быть уже уничтожен
            {
                return;
            }
            StopShotSoundLooped();
            StopLoopedSelectedSound();
            StopShockSound();
        }

        /// <summary>
        /// Names of all configured sounds, duplicates merged, with empty names skipped.
        /// </summary>
        public HashSet<string> GetSoundsList()
        {
            HashSet<string> soudnsNames = new HashSet<string>();
            if (!string.IsNullOrEmpty(_hitSound))
            {
                soudnsNames.Add(_hitSound);
            }
            if (!string.IsNullOrEmpty(_loopedSelectedSound))
            {
                soudnsNames.Add(_loopedSelectedSound);
            }
            if (!string.IsNullOrEmpty(_shockSound))
            {
                soudnsNames.Add(_shockSound);
            }
            if (!string.IsNullOrEmpty(_shotSound))
            {
                soudnsNames.Add(_shotSound);
            }
            if (!string.IsNullOrEmpty(_shotSoundLooped))
            {
                soudnsNames.Add(_shotSoundLooped);
            }
            return soudnsNames;
        }
    }
}
