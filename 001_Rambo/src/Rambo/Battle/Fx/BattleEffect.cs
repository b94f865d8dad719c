using System.Collections.Generic;
using Elravan.Audio;
using Rambo.Battle.View;
using Rambo.Common;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Base of every battle effect object: created (or reused from the pool) by BattleEffectManager,
    /// given the battle's map items and units, initialised with the event's arguments and started.
    /// </summary>
    public class BattleEffect : MonoBehaviour
    {
        /// <summary>
        /// When a sound of the effect is played: on start, or once the action's delay has passed.
        /// </summary>
        public enum SoundType
        {
            Start,
            StartAfferDelay
        }

        [SerializeField]
        protected bool _cameraShake;
        [SerializeField]
        private string _startSound;
        [SerializeField]
        private string _startAfterDelaySound;

        /// <summary>
        /// Hit effects are turned along the shot's direction.
        /// </summary>
        public bool _useDir;

        private bool _started;

        /// <summary>
        /// Id of the battle object or action the effect belongs to (BattleEffectManager.StopEffect).
        /// </summary>
        public int Id { get; set; }

        protected string LocationId { get; private set; }

        public virtual void SetMapItems(Dictionary<int, MapItem> mapItems)
        {
        }

        public virtual void SetUnits(Dictionary<int, UnitView> units)
        {
        }

        public void SetLocation(string locationId)
        {
            LocationId = locationId;
        }

        public virtual void Init(State state, haxe.root.Array args)
        {
        }

        public virtual void StartEffect()
        {
            _started = true;
            if (_cameraShake && CameraManager.Instance != null && CameraManager.Instance.ActiveCamera != null)
            {
                CameraManager.Instance.ActiveCamera.GetComponent<CameraShake>().BeginShake();
            }
            PlaySound(SoundType.Start);
        }

        public virtual void StopEffect()
        {
            _started = false;
        }

        /// <summary>
        /// An effect without its own end is complete once it has been stopped or hidden.
        /// </summary>
        public virtual bool IsComplete
        {
            get { return !_started || !gameObject.activeSelf; }
        }

        protected void PlaySound(SoundType type)
        {
            var sound = type == SoundType.Start ? _startSound : _startAfterDelaySound;
            if (!string.IsNullOrEmpty(sound))
            {
                AudioSystem.Instance.PlaySound(sound);
            }
        }

        public HashSet<string> GetSoundsList()
        {
            var result = new HashSet<string>();
            if (!string.IsNullOrEmpty(_startSound))
            {
                result.Add(_startSound);
            }
            if (!string.IsNullOrEmpty(_startAfterDelaySound))
            {
                result.Add(_startAfterDelaySound);
            }
            return result;
        }
    }
}
