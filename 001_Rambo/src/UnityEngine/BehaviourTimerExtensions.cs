namespace UnityEngine
{
    using System;
    using System.Collections;

    /// <summary>
    /// Timers run as coroutines of a behaviour: they stop with it, and the caller keeps the
    /// returned routine to stop the timer early.
    /// </summary>
    public static class BehaviourTimerExtensions
    {
        /// <summary>
        /// Calls action after seconds of game time, and again every seconds when repeat is set.
        /// </summary>
        public static IEnumerator StartBehaviourTimer(this MonoBehaviour behaviour, float seconds, bool repeat, Action action)
        {
            return behaviour.StartBehaviourTimer(seconds, repeat, false, action);
        }

        /// <summary>
        /// As above; with realtime set the wait runs on unscaled time, so a zero timeScale does not hold it.
        /// </summary>
        public static IEnumerator StartBehaviourTimer(this MonoBehaviour behaviour, float seconds, bool repeat, bool realtime, Action action)
        {
            IEnumerator routine = TimerRoutine(seconds, repeat, realtime, action);
            behaviour.StartCoroutine(routine);
            return routine;
        }

        /// <summary>
        /// Stops the timer if it runs and clears the reference.
        /// </summary>
        public static void StopBehaviourTimer(this MonoBehaviour behaviour, ref IEnumerator timer)
        {
            if (timer != null && behaviour != null)
            {
                behaviour.StopCoroutine(timer);
            }

            timer = null;
        }

        private static IEnumerator TimerRoutine(float seconds, bool repeat, bool realtime, Action action)
        {
            do
            {
                if (realtime)
                {
                    for (float elapsed = 0; elapsed < seconds; elapsed += Time.unscaledDeltaTime)
                    {
                        yield return null;
                    }
                }
                else
                {
                    yield return new WaitForSeconds(seconds);
                }

                action();
            }
            while (repeat);
        }
    }
}
