using System;
using System.Collections.Generic;

namespace Rambo.Initialization
{
    /// <summary>
    /// Runs loading tasks one after another in the order they were added. The first failure stops
    /// the queue and raises Error with the failed task; the rest never start. Weight counts the
    /// tasks not yet done, so a loading screen can turn it into progress.
    /// </summary>
    public class LoadingQueue
    {
        private readonly Queue<ILoadingTask> _queued = new Queue<ILoadingTask>();
        private ILoadingTask _current;
        private bool _running;

        public event Action<LoadingQueue> Complete;
        public event Action<ILoadingTask> Error;

        /// <summary>
        /// Raised after each task completes, before the next one starts.
        /// </summary>
        public event Action<ILoadingTask> TaskComplete;

        /// <summary>
        /// Weight of the running task and of those still waiting.
        /// </summary>
        public int Weight
        {
            get { return WeightQueued + (_current != null ? _current.Weight : 0); }
        }

        /// <summary>
        /// Weight of the tasks still waiting, that is what is left once the running one is done.
        /// </summary>
        public int WeightQueued
        {
            get
            {
                var weight = 0;
                foreach (var task in _queued)
                {
                    weight += task.Weight;
                }
                return weight;
            }
        }

        /// <summary>
        /// The running task's own progress in 0..1, or a negative value when it reports none.
        /// </summary>
        public float ProgressCurrentTasks
        {
            get { return _current != null ? _current.Progress : -1f; }
        }

        public string LoadingText
        {
            get { return _current != null ? _current.LoadingText : null; }
        }

        public void Add(ILoadingTask task)
        {
            _queued.Enqueue(task);
        }

        public void Start()
        {
            if (_running)
            {
                return;
            }

            _running = true;
            StartNext();
        }

        /// <summary>
        /// Stops the running task and drops the waiting ones; neither Complete nor Error follows.
        /// </summary>
        public void StopImmediately()
        {
            _running = false;
            _queued.Clear();

            var current = _current;
            _current = null;
            if (current != null)
            {
                Detach(current);
                current.Stop();
            }
        }

        private void StartNext()
        {
            if (!_running)
            {
                return;
            }

            if (_queued.Count == 0)
            {
                _running = false;
                if (Complete != null)
                {
                    Complete(this);
                }
                return;
            }

            _current = _queued.Dequeue();
            _current.Complete += OnTaskComplete;
            _current.Error += OnTaskError;
            _current.Start();
        }

        private void OnTaskComplete(ILoadingTask task)
        {
            // A task that reports twice, or after the queue moved on, is ignored.
            if (task != _current)
            {
                return;
            }

            Detach(task);
            _current = null;

            if (TaskComplete != null)
            {
                TaskComplete(task);
            }

            StartNext();
        }

        private void OnTaskError(ILoadingTask task)
        {
            if (task != _current)
            {
                return;
            }

            Detach(task);
            _current = null;
            _running = false;
            _queued.Clear();

            if (Error != null)
            {
                Error(task);
            }
        }

        private void Detach(ILoadingTask task)
        {
            task.Complete -= OnTaskComplete;
            task.Error -= OnTaskError;
        }
    }
}
