/*
 * Checks the ProcessingListener's timing against a live session. A short tap makes it raise
 * SendPing, but only once the ping timeout has passed. If nothing is heard within the silence
 * timeout after the reply, it raises ReloadApp once. The handlers forward the ping to the queue
 * and, on reload, detach and dispose the listener, so later frames raise nothing more.
 */
using System;
using Elravan.Server;
using Rambo.Server;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Server
{
    [Collection("Server")]
    public class ProcessingListenerTests
    {
        private readonly ServerFixture _server;

        public ProcessingListenerTests(ServerFixture server)
        {
            _server = server;
            _server.Reset();
        }

        [Fact]
        public void ATapPingsTheServerAndSilenceRaisesReloadApp()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            var player = _server.Host.GetPlayer(userId);
            int pings = 0, reloads = 0, replies = 0;
            queue.BatchTaskComplete += t => replies++;

            // Wired as GameStateManager.OnInitializerDone does, with timeouts in seconds.
            var listener = new ProcessingListener(0.1, 1.0);
            listener.SendPing += () => { pings++; queue.SendPing(); };
            listener.ReloadApp += () =>
            {
                reloads++;
                // As GameStateManager.ClearProcessingListener.
                queue.SetProcessingListener(null);
                listener.Dispose();
            };
            queue.SetProcessingListener(listener);
            try
            {
                var seen = player.LastSeen;
                // A tap of a few frames, long before the ping timeout: the ping waits for it.
                EngineLoop.SetMouseButton(0, true);
                EngineLoop.RunFrames(3);
                EngineLoop.SetMouseButton(0, false);
                EngineLoop.RunFrame();
                // Three pressed frames and a release fall well inside the 0.1 s ping timeout, so
                // no ping has gone out yet.
                Assert.Equal(0, pings);
                ServerFixture.RunUntil(() => replies == 1);
                Assert.Equal(1, pings);
                // The server's LastSeen moving forward shows that the ping reached it.
                Assert.True(player.LastSeen > seen);
                var replied = Environment.TickCount;

                ServerFixture.RunUntil(() => reloads > 0);

                // The reply came a frame or so before it was seen here.
                Assert.True(Environment.TickCount - replied >= 900);
                Assert.Equal(1, pings);
                EngineLoop.RunFrames(3);
                // Extra frames raise no second reload, because the handler has already detached
                // and disposed the listener.
                Assert.Equal(1, reloads);
            }
            finally
            {
                listener.Dispose();
            }
        }
    }
}
