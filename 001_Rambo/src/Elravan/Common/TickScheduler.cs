namespace Elravan.Common
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// ITickScheduler driven by the frame loop: each Update runs, in time order, the callbacks
    /// whose time has come.
    /// </summary>
    public class TickScheduler : MonoBehaviour, ITickScheduler
    {
        private readonly List<TickEvent> _events = new List<TickEvent>();

        private TimeProvider _timeProvider;

        private bool _paused;

        public void Init(TimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
        }

        public ITickEvent AddAt(double time, Action callback)
        {
            var tickEvent = new TickEvent(this, time, callback);

            // Kept sorted by time; equal times run in the order they were added.
            int index = _events.Count;
            while (index > 0 && _events[index - 1].ExpiresAt > time)
            {
                index--;
            }

            _events.Insert(index, tickEvent);
            return tickEvent;
        }

        public ITickEvent AddIn(double interval, Action callback)
        {
            return AddAt(_timeProvider.GetTime() + interval, callback);
        }

        public void Pause(bool pause = true)
        {
            _paused = pause;
        }

        public void Clear()
        {
            _events.Clear();
        }

        private void Update()
        {
            if (_paused || _timeProvider == null)
            {
                return;
            }

            long now = _timeProvider.GetTime();

            // A callback may add or dispose events, so the first one is taken again each time.
            while (!_paused && _events.Count > 0 && _events[0].ExpiresAt <= now)
            {
                var tickEvent = _events[0];
                _events.RemoveAt(0);
                tickEvent.Callback();
            }
        }

        private void Remove(TickEvent tickEvent)
        {
            _events.Remove(tickEvent);
        }

        private class TickEvent : ITickEvent
        {
            private readonly TickScheduler _scheduler;

            public TickEvent(TickScheduler scheduler, double expiresAt, Action callback)
            {
                _scheduler = scheduler;
                ExpiresAt = expiresAt;
                Callback = callback;
            }

            public double ExpiresAt { get; private set; }

            public Action Callback { get; private set; }

            public void Dispose()
            {
                _scheduler.Remove(this);
            }
        }
    }
}
