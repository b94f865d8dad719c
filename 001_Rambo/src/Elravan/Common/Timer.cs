namespace Elravan.Common
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Runs an action after a delay in seconds of game time, once or repeatedly, on a GameObject
    /// of its own that is destroyed when the timer ends.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        private float _interval;

        private float _elapsed;

        private Action _action;

        private bool _repeat;

        public static Timer Create(float seconds, Action action, bool repeat = false)
        {
            var go = new GameObject("Timer");
            var timer = go.AddComponent<Timer>();
            timer._interval = seconds;
            timer._action = action;
            timer._repeat = repeat;
            return timer;
        }

        /// <summary>
        /// Stops the timer before it fires and clears the reference.
        /// </summary>
        public static void DestroyTimer(ref Timer timer)
        {
            if (timer != null)
            {
                timer._action = null;
                Destroy(timer.gameObject);
            }

            timer = null;
        }

        private void Update()
        {
            if (_action == null)
            {
                return;
            }

            _elapsed += Time.deltaTime;
            if (_elapsed < _interval)
            {
                return;
            }

            var action = _action;
            if (_repeat)
            {
                _elapsed -= _interval;
            }
            else
            {
                _action = null;
                Destroy(gameObject);
            }

            action();
        }
    }
}
