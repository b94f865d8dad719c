/*
 * Moves tasks from a waiting list into a running list, at most _maxConcurrents at a time, and
 * listens to each running task's Complete and Error. A finished task frees a slot. Ended then
 * either pulls the next task through Next or, when both lists are empty, marks the queue idle. The
 * mode decides the details: StartAway starts on every Add, Async starts each task one update
 * later, Queue takes the highest priority first, and every mode except Independent stops
 * everything on the first error.
 */
namespace Elravan.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Runs tasks in the way its TaskQueueMode says. Complete is raised with the last task once
    /// every task has ended; Error is raised with the task that failed.
    /// </summary>
    public class TaskQueue<T> where T : class, ITask<T>
    {
        private readonly int _maxConcurrents;

        private readonly bool _finishOnStop;

        private readonly TaskQueueMode _mode;

        private readonly List<T> _waiting = new List<T>();

        private readonly List<T> _running = new List<T>();

        /// <summary>
        /// Tasks whose handlers are attached; this set makes subscribing and unsubscribing happen
        /// only once per task.
        /// </summary>
        private readonly HashSet<T> _subscribed = new HashSet<T>();

        /// <summary>
        /// Set by an error outside Independent mode so that Ended raises no Complete; Start clears
        /// it.
        /// </summary>
        private bool _failed;

        public event Action<T> Complete;

        public event Action<T> Error;

        public TaskQueue(int maxConcurrents = 1, bool finishOnStop = false, TaskQueueMode mode = TaskQueueMode.Sequence)
        {
            // Zero or negative limits become 1.
            _maxConcurrents = Math.Max(1, maxConcurrents);
            _finishOnStop = finishOnStop;
            _mode = mode;
        }

        /// <summary>
        /// True from Start until the queue has ended or been stopped.
        /// </summary>
        public bool IsRunning { get; private set; }

        public int Count
        {
            // In Async mode, a task waiting for its first update already counts as running.
            get { return _waiting.Count + _running.Count; }
        }

        public void Add(T task)
        {
            _waiting.Add(task);

            if (_mode == TaskQueueMode.StartAway)
            {
                Start();
            }
        }

        /// <summary>
        /// Starts the queue; calling it again while the queue runs only picks up added tasks.
        /// </summary>
        public void Start()
        {
            IsRunning = true;
            _failed = false;
            Next();
        }

        /// <summary>
        /// Drops the waiting tasks and stops the running ones. With finishOnStop the queue counts
        /// as finished and raises Complete.
        /// </summary>
        public void Stop()
        {
            // Taken before StopImmediately clears the list; with nothing running, Complete gets
            // null.
            T last = _running.Count > 0 ? _running[_running.Count - 1] : null;
            StopImmediately();

            if (_finishOnStop && Complete != null)
            {
                Complete(last);
            }
        }

        /// <summary>
        /// Stops the running tasks and drops the waiting ones without raising any event.
        /// </summary>
        public void StopImmediately()
        {
            IsRunning = false;
            _waiting.Clear();

            // The list is copied and cleared first, and each task is unsubscribed before Stop, so
            // events that a stopped task raises are not handled.
            var running = new List<T>(_running);
            _running.Clear();
            foreach (var task in running)
            {
                Unsubscribe(task);
                task.Stop();
            }
        }

        /// <summary>
        /// Drops the tasks that have not started yet.
        /// </summary>
        public void Clear()
        {
            _waiting.Clear();
        }

        private void Next()
        {
            if (!IsRunning)
            {
                return;
            }

            while (_running.Count < _maxConcurrents && _waiting.Count > 0)
            {
                var task = TakeNext();
                _running.Add(task);
                Subscribe(task);

                if (_mode == TaskQueueMode.Async)
                {
                    Action startLater = null;
                    startLater = () =>
                    {
                        // Unsubscribes itself, so it runs only once.
                        UpdateProvider.Instance.UnSubscribeUpdate(startLater);
                        StartTask(task);
                    };
                    UpdateProvider.Instance.SubscribeUpdate(startLater);
                }
                else
                {
                    StartTask(task);
                }

                // A task can fail inside Start; the error handler then stops the queue, and no
                // further task may start.
                if (!IsRunning)
                {
                    return;
                }
            }
        }

        private T TakeNext()
        {
            int index = 0;
            if (_mode == TaskQueueMode.Queue)
            {
                for (int i = 1; i < _waiting.Count; i++)
                {
                    // Strict > keeps the earliest task on ties: priorities [1, 3, 3] pick index 1.
                    // Other modes always take index 0.
                    if (_waiting[i].Priority > _waiting[index].Priority)
                    {
                        index = i;
                    }
                }
            }

            var task = _waiting[index];
            _waiting.RemoveAt(index);
            return task;
        }

        private void StartTask(T task)
        {
            // Skips a task that the queue stopped or dropped before its deferred start.
            if (_running.Contains(task))
            {
                task.Start();
            }
        }

        private void Subscribe(T task)
        {
            if (_subscribed.Add(task))
            {
                task.Complete += OnTaskComplete;
                task.Error += OnTaskError;
            }
        }

        private void Unsubscribe(T task)
        {
            if (_subscribed.Remove(task))
            {
                task.Complete -= OnTaskComplete;
                task.Error -= OnTaskError;
            }
        }

        private void OnTaskComplete(T task)
        {
            // A task that is no longer running, because it was stopped or has already ended, is
            // ignored.
            if (!_running.Remove(task))
            {
                return;
            }

            Unsubscribe(task);
            Ended(task);
        }

        private void OnTaskError(T task)
        {
            if (!_running.Remove(task))
            {
                return;
            }

            Unsubscribe(task);

            if (_mode != TaskQueueMode.Independent)
            {
                // The queue is stopped before Error is raised, so a handler sees an idle queue and
                // may Start it again.
                _failed = true;
                StopImmediately();
            }

            if (Error != null)
            {
                Error(task);
            }

            if (_mode == TaskQueueMode.Independent)
            {
                // In Independent mode a failure counts as an end, and Complete can still follow
                // because _failed stays false.
                Ended(task);
            }
        }

        private void Ended(T task)
        {
            if (_waiting.Count == 0 && _running.Count == 0)
            {
                IsRunning = false;
                if (!_failed && Complete != null)
                {
                    // Complete gets the task that ended last.
                    Complete(task);
                }
                return;
            }

            Next();
        }
    }
}
