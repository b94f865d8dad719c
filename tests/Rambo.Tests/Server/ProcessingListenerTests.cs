using System;
using Rambo.Server;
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
        public void TapPingsTheServerAndSilenceThenRaisesReloadApp()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            var player = _server.Host.GetPlayer(userId);
            var listener = new ProcessingListener(0.05, 1.0);
            queue.SetProcessingListener(listener);
            listener.SendPing += queue.SendPing;
            bool reload = false;
            listener.ReloadApp += () => reload = true;
            try
            {
                var seen = player.LastSeen;
                listener.GuiClick();
                ServerFixture.RunUntil(() => player.LastSeen > seen);
                Assert.False(reload);

                ServerFixture.RunUntil(() => reload, 5);
            }
            finally
            {
                listener.Dispose();
            }
        }
    }
}
