using System;
using System.Collections.Generic;
using Elravan.Server;
using Elravan.SharedLogic;
using Xunit;

namespace Rambo.Tests.Server
{
    [Collection("Server")]
    public class ProcessingQueueTests
    {
        private readonly ServerFixture _server;

        public ProcessingQueueTests(ServerFixture server)
        {
            _server = server;
            _server.Reset();
        }

        [Fact]
        public void StatusThenRegisterThenInitOpensASession()
        {
            var status = new StatusRequest();
            bool statusDone = false;
            status.Complete += r => statusDone = true;
            status.Start();
            ServerFixture.RunUntil(() => statusDone);
            Assert.Contains("defsUrl", ((Dictionary<string, object>)status.JsonBody["routes"]).Keys);

            string userId;
            var queue = _server.OpenSession(out userId);

            Assert.NotNull(queue.SessionId);
            Assert.Equal(queue.SessionId, _server.Host.GetPlayer(userId).SessionId);
        }

        [Fact]
        public void CommandsGoOutInABatchAndAStaleOneIsResentWithForce()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            var completed = new List<IProcessingTask>();
            queue.BatchTaskComplete += completed.Add;

            queue.AddBatchItem(new BatchItem(1, 1000, "buyItem", "[\"barracks\",3,4]", 77, "resources.gold -100"));
            ServerFixture.RunUntil(() => completed.Count == 1);
            Assert.Equal(new[] { "buyItem" }, _server.Host.GetPlayer(userId).Commands);

            // Command 3 was run on a state where command 2 had happened; the server never saw 2.
            IProcessingTask failed = null;
            queue.ProcessingTaskError += t => failed = t;
            queue.AddBatchItem(new BatchItem(3, 2000, "upgradeItem", "[\"barracks\"]", 78, ""));
            ServerFixture.RunUntil(() => failed != null);

            Assert.Equal(ServerError.HashMismatch, failed.Result.Error);
            Assert.Equal(new[] { "buyItem", "upgradeItem" }, _server.Host.GetPlayer(userId).Commands);
            Assert.Equal(3, _server.Host.GetPlayer(userId).LastCommandId);
        }

        [Fact]
        public void SwitchLoadsAnotherPlayersMap()
        {
            string otherId;
            _server.OpenSession(out otherId);
            string userId;
            var queue = _server.OpenSession(out userId);
            IProcessingTask started = null, completed = null;
            queue.SwitchRoomTaskStarted += t => started = t;
            queue.SwitchRoomTaskComplete += t => completed = t;

            var task = queue.SendSwitch("base_" + otherId);
            ServerFixture.RunUntil(() => completed != null);

            Assert.Same(task, started);
            var map = (Dictionary<string, object>)((Dictionary<string, object>)task.Response["state"])["map"];
            Assert.Equal(otherId, map["owner"]);
        }

        [Fact]
        public void ServerCommandIsRetriedWhileTheClanIsLocked()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            _server.Host.HoldClanLock(userId, 2);
            int attempts = 0;
            bool done = false;

            queue.SendServerCommand((out int id, out long time) => { id = 1; time = 1000; }, "clanDonate", "{\"units\":3}", t =>
            {
                t.Started += _ => attempts++;
                t.Complete += _ => done = true;
            });
            ServerFixture.RunUntil(() => done);

            Assert.Equal(3, attempts);
            Assert.Equal(new[] { "clanDonate" }, _server.Host.GetPlayer(userId).Commands);
        }

        [Fact]
        public void ServerCommandFailsAfterFiveClanLockedAnswers()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            _server.Host.HoldClanLock(userId, 5);
            ServerCommandTask failed = null;

            var task = queue.SendServerCommand((out int id, out long time) => { id = 1; time = 1000; }, "clanDonate", "{}");
            queue.ProcessingTaskError += t => failed = t as ServerCommandTask;
            ServerFixture.RunUntil(() => failed != null);

            Assert.Same(task, failed);
            Assert.Equal(ServerError.ClanLocked, failed.Result.Error);
            Assert.Empty(_server.Host.GetPlayer(userId).Commands);
        }
    }
}
