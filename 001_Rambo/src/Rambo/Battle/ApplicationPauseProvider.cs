/*
 * Turns Unity's application pause callbacks into a Paused event that reports on resume how long
 * the app was away.
 */
using UnityEngine;

namespace Rambo.Battle
{
    public class ApplicationPauseProvider: MonoBehaviour
    {
        public event System.Action<bool, int> Paused;

        private int _startPauseTick;
        private bool _pauseStarted;

        /// <summary>
        /// On pause the tick is recorded and 0 is reported. On resume the elapsed milliseconds are
        /// scaled by Time.timeScale, so 4000 ms away at timeScale 0.5 reports 2000. A resume with
        /// no recorded pause reports 0.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            int pausedTicks = 0;
            if (pause)
            {
                _startPauseTick = System.Environment.TickCount;
                _pauseStarted = true;
            }
            else
            {
                if (_pauseStarted)
                    pausedTicks = (int)((System.Environment.TickCount - _startPauseTick) * Time.timeScale);
                _pauseStarted = false;
            }

            if (Paused != null)
                Paused(pause, pausedTicks);
        }

        private void OnDestroy()
        {
            // Drops all subscribers so none remain attached after this component is destroyed.
            Paused = null;
        }
    }
}
