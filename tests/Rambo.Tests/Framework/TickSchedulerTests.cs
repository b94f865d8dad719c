/*
 * Checks game-time callbacks on TickScheduler, a component whose clock is a TimeProvider that the
 * test moves with Sync, and the frame-time Timer. Both advance only when EngineLoop.RunFrame runs
 * a frame, and the shared collection keeps other tests from running frames meanwhile.
 */
using System.Collections.Generic;
using Elravan.Common;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// Game-time callbacks as the models schedule them on the shared logic's TickScheduler, and
    /// the frame-time Timer the views use.
    /// </summary>
    [Collection("Framework globals")]
    public class TickSchedulerTests
    {
        [Fact]
        public void TicksRunInTimeOrderOnceDueAndNotWhilePausedOrDisposed()
        {
            var time = new Elravan.Common.TimeProvider();
            time.Sync(1000000);
            ITickScheduler scheduler = new GameObject("TickScheduler").AddComponent<TickScheduler>();
            scheduler.Init(time);
            var log = new List<string>();

            scheduler.AddAt(time.GetTime() + 60000, () => log.Add("later"));
            scheduler.AddAt(time.GetTime() - 1, () => log.Add("due"));
            // A negative delay makes the callback due already; disposing its handle cancels it
            // before any frame runs.
            var cancelled = scheduler.AddIn(-1, () => log.Add("cancelled"));
            var early = scheduler.AddIn(-5, () => log.Add("earliest"));
            cancelled.Dispose();

            scheduler.Pause();
            EngineLoop.RunFrame();
            Assert.Empty(log);

            scheduler.Pause(false);
            EngineLoop.RunFrame();
            // Due callbacks run in order of expiry, not of adding: "earliest" at time−5 runs
            // before "due" at time−1, "cancelled" never runs, and "later" at time+60000 waits.
            Assert.Equal(new[] { "earliest", "due" }, log);
            Assert.True(early.ExpiresAt < time.GetTime());

            // Moving the clock forward by 60000 makes "later" due, and it runs on the next frame.
            time.Sync(time.GetTime() + 60000);
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "earliest", "due", "later" }, log);
        }

        [Fact]
        public void TimerFiresAfterItsDelayAndRepeatsUntilDestroyed()
        {
            int once = 0, repeated = 0;
            // A delay just under three frames fires once, on the third frame; the repeating
            // one-frame timer fires on each of the four frames.
            Timer.Create(3 * EngineLoop.FrameLength - 0.001f, () => once++);
            var timer = Timer.Create(EngineLoop.FrameLength, () => repeated++, true);

            for (int i = 0; i < 4; i++)
            {
                EngineLoop.RunFrame();
            }

            Assert.Equal(1, once);
            Assert.Equal(4, repeated);

            // DestroyTimer sets the reference to null and stops further firings, as the unchanged
            // counts after one more frame show.
            Timer.DestroyTimer(ref timer);
            Assert.Null(timer);
            EngineLoop.RunFrame();
            Assert.Equal(1, once);
            Assert.Equal(4, repeated);
        }
    }
}
