/*
 * Drives TaskQueue with StepTask, a task controlled by hand: it logs its name when started and
 * ends only when the test calls Finish or Fail. Each test covers one TaskQueueMode (Sequence,
 * Independent, Queue, StartAway, Async) or StopImmediately. The tests never set a task's Complete
 * or Error, yet a call to Finish makes the queue start the next task. So the queue hooks those
 * callbacks itself, and a task ending is what frees its slot.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// TaskQueue as the client uses it: tasks added, Start, then Complete or Error from the queue.
    /// </summary>
    public class TaskQueueTests
    {
        /// <summary>
        /// Start only appends Name to the shared log, so the log records start order; Finish and
        /// Fail do nothing unless a callback is set.
        /// </summary>
        private class StepTask : ITask<StepTask>
        {
            private readonly List<string> _log;

            public StepTask(string name, List<string> log, int priority = 0)
            {
                Name = name;
                _log = log;
                Priority = priority;
            }

            public string Name { get; private set; }
            public Action<StepTask> Complete { get; set; }
            public Action<StepTask> Error { get; set; }
            public int Priority { get; private set; }
            public bool Stopped { get; private set; }

            public void Start() { _log.Add(Name); }
            public void Stop() { Stopped = true; }
            public void Finish() { if (Complete != null) Complete(this); }
            public void Fail() { if (Error != null) Error(this); }
        }

        [Fact]
        public void SequenceRunsInOrderAndEndsAtTheFailedTask()
        {
            var log = new List<string>();
            // The arguments are maxConcurrents 1, finishOnStop false and the mode, as the next
            // test names them.
            var queue = new TaskQueue<StepTask>(1, false, TaskQueueMode.Sequence);
            var a = new StepTask("a", log);
            var b = new StepTask("b", log);
            var c = new StepTask("c", log);
            StepTask failed = null;
            var completed = false;
            queue.Error += t => failed = t;
            queue.Complete += t => completed = true;
            queue.Add(a);
            queue.Add(b);
            queue.Add(c);

            queue.Start();
            Assert.Equal(new[] { "a" }, log);
            a.Finish();
            Assert.Equal(new[] { "a", "b" }, log);
            // In Sequence mode one failure ends the queue: c never starts, Complete never fires
            // and IsRunning turns false.
            b.Fail();

            Assert.Same(b, failed);
            Assert.Equal(new[] { "a", "b" }, log);
            Assert.False(completed);
            Assert.False(queue.IsRunning);
        }

        [Fact]
        public void IndependentReportsTheFailureAndCompletesTheRest()
        {
            var log = new List<string>();
            // Two slots, so a and b both start on Start while c waits.
            var queue = new TaskQueue<StepTask>(maxConcurrents: 2, finishOnStop: false, mode: TaskQueueMode.Independent);
            var a = new StepTask("a", log);
            var b = new StepTask("b", log);
            var c = new StepTask("c", log);
            var errors = new List<StepTask>();
            StepTask last = null;
            queue.Error += errors.Add;
            queue.Complete += t => last = t;
            queue.Add(a);
            queue.Add(b);
            queue.Add(c);

            queue.Start();
            Assert.Equal(new[] { "a", "b" }, log);
            // In Independent mode a failure only frees a slot, so c starts and the queue goes on.
            a.Fail();
            Assert.Equal(new[] { "a", "b", "c" }, log);
            c.Finish();
            // The queue's Complete fires once, when the last running task finishes, and passes
            // that task: after c finishes, b is still running, so Complete fires only after b
            // finishes.
            Assert.Null(last);
            b.Finish();

            Assert.Equal(new[] { a }, errors);
            Assert.Same(b, last);
        }

        [Fact]
        public void QueueTakesHigherPriorityFirstAndStartAwayStartsOnAdd()
        {
            var log = new List<string>();
            var queue = new TaskQueue<StepTask>(1, false, TaskQueueMode.Queue);
            queue.Add(new StepTask("low", log, 0));
            // Priority 5 beats 0, so "high" starts first although it was added last.
            queue.Add(new StepTask("high", log, 5));
            queue.Start();
            Assert.Equal(new[] { "high" }, log);

            var awayLog = new List<string>();
            // StartAway starts tasks on Add with no call to Start; "second" waits until "first"
            // frees the only slot.
            var away = new TaskQueue<StepTask>(1, false, TaskQueueMode.StartAway);
            var first = new StepTask("first", awayLog);
            away.Add(first);
            away.Add(new StepTask("second", awayLog));
            Assert.Equal(new[] { "first" }, awayLog);
            first.Finish();
            Assert.Equal(new[] { "first", "second" }, awayLog);
        }

        [Fact]
        public void AsyncStartsEachTaskOnALaterFrame()
        {
            var log = new List<string>();
            var queue = new TaskQueue<StepTask>(1, false, TaskQueueMode.Async);
            var a = new StepTask("a", log);
            queue.Add(a);
            queue.Add(new StepTask("b", log));

            queue.Start();
            // Async mode defers even the first start to the next frame.
            Assert.Empty(log);
            UnityEngine.EngineLoop.RunFrame();
            Assert.Equal(new[] { "a" }, log);
            a.Finish();
            // Finishing a does not start b at once; b starts on the following frame.
            Assert.Equal(new[] { "a" }, log);
            UnityEngine.EngineLoop.RunFrame();
            Assert.Equal(new[] { "a", "b" }, log);
        }

        [Fact]
        public void StopImmediatelyStopsRunningTasksWithoutEvents()
        {
            var log = new List<string>();
            // With the default arguments only a starts, so the default allows one running task.
            var queue = new TaskQueue<StepTask>();
            var a = new StepTask("a", log);
            var events = 0;
            queue.Complete += t => events++;
            queue.Error += t => events++;
            queue.Add(a);
            queue.Add(new StepTask("b", log));
            queue.Start();

            // StopImmediately calls Stop on the running task and cuts it off from the queue: the
            // later Finish raises no event and b never starts.
            queue.StopImmediately();
            a.Finish();

            Assert.True(a.Stopped);
            Assert.Equal(new[] { "a" }, log);
            Assert.Equal(0, events);
        }
    }
}
