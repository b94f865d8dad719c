/*
 * Drives ProcessingQueue against the fixture's game server through several paths: the status,
 * register and init sequence that opens a session, batches of commands first run on a local copy
 * of the shared logic, a service result carried back from a reply, room switches, and server
 * commands that meet a clan lock. LocalLogic loads the shipped definitions and the state the init
 * reply returned. Run executes a command on that copy and wraps its hash and change description in
 * the BatchItem the queue sends, so the server can compare its own result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using haxe.lang;
using haxe.root;
using JsonFx.Json;
using Elravan.Auth;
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

            var auth = new AuthManager(_server, null, null, null);
            // Clear drops any saved credentials, so Init has to register a new player and
            // completes only after the server answers; that is why RunUntil follows.
            auth.Clear();
            bool registered = false;
            auth.Init(() => registered = true, e => { });
            ServerFixture.RunUntil(() => registered);

            var queue = new ProcessingQueue(auth.AuthData.UserId, auth.AuthData.AuthKey);
            var init = queue.SendInit(true, "test");
            ServerFixture.RunUntil(() => init.Result != null);

            Assert.Equal(ServerError.None, init.Result.Error);
            // The init reply carries the full state, with the registered user under state.self,
            // along with the session id the server recorded for the player.
            var self = (Dictionary<string, object>)((Dictionary<string, object>)init.Response["state"])["self"];
            Assert.Equal(auth.AuthData.UserId, self["userId"]);
            Assert.Equal(_server.Host.GetPlayer(auth.AuthData.UserId).SessionId, init.Response["sessionId"]);
        }

        [Fact]
        public void LocallyRunCommandsGoOutInABatchAndAStaleOneIsResentWithForce()
        {
            string userId;
            SendInitTask init;
            var queue = _server.OpenSession(out userId, out init);
            var local = LocalLogic(init);
            var player = _server.Host.GetPlayer(userId);
            var completed = new List<IProcessingTask>();
            queue.BatchTaskComplete += completed.Add;

            queue.AddBatchItem(Run(local, 1, 1000, "buyMapItem", "woodGenerator", 5, 5, false));
            ServerFixture.RunUntil(() => completed.Count == 1);
            // The server ran the same buyMapItem, and item 5 being in the building state there
            // shows that the batch was accepted.
            Assert.Equal("building", (string)player.State["map"]["items"]["5"]["state"]["stateId"]);

            // The client's state has drifted from the server's: it holds more wood.
            local.storage._set(new Array<object>(new object[] { "self", "player", "resources", "wood" }), 5000);
            IProcessingTask failed = null;
            queue.ProcessingTaskError += t => failed = t;
            // Run now computes its hash over 5000 wood, so the server's check of command 2 fails.
            queue.AddBatchItem(Run(local, 2, 2000, "buyMapItem", "woodGenerator", 8, 8, false));
            ServerFixture.RunUntil(() => failed != null);

            // The error is reported as HashMismatch, yet the server still applied command 2.
            // LastCommandId is 2, and wood is 600: the 800 left after the first purchase, less a
            // second charge of 200.
            Assert.Equal(ServerError.HashMismatch, failed.Result.Error);
            Assert.Equal(2, player.LastCommandId);
            Assert.Equal(600, (int)player.State["self"]["player"]["resources"]["wood"]);
        }

        [Fact]
        public void ACreatedClanComesBackAsAServiceResultAndIsKept()
        {
            string userId;
            SendInitTask init;
            var queue = _server.OpenSession(out userId, out init);
            var local = LocalLogic(init);
            var player = _server.Host.GetPlayer(userId);
            var completed = new List<IProcessingTask>();
            queue.BatchTaskComplete += completed.Add;

            queue.AddBatchItem(Run(local, 1, 1000, "createClan", "Wolves", "We hunt", true, 0, 0, 1, false));
            ServerFixture.RunUntil(() => completed.Count == 1);

            // As GameStateManager.UseServices does with a batch reply's services.
            var services = (Dictionary<string, object>[])completed[0].Response["services"];
            // The services are turned back into a Haxe array by a JSON round trip, because
            // addServices takes the shared logic's own types.
            local.addServices((haxe.root.Array)haxe.Json.parse(JsonWriter.Serialize(services)));
            // Auto sending is turned off so that storeServices is queued and then sent on its own
            // by the forced SendBatch, before auto sending resumes for useServiceResult.
            queue.SetAutoSending(false);
            queue.AddBatchItem(Run(local, 2, 2000, "storeServices"));
            queue.SendBatch(true);
            queue.SetAutoSending(true);
            // The service id from the reply ties useServiceResult to the created clan.
            queue.AddBatchItem(Run(local, 3, 2000, "useServiceResult", (string)services[0]["id"]));
            ServerFixture.RunUntil(() => player.LastCommandId == 3 && completed.Count == 3);

            // The clan id comes from the local state after useServiceResult, and it must match the
            // server's copy of self.clanId.
            var clanId = Runtime.toString(local.storage._get(new Array<object>(new object[] { "self", "clanId" })));
            Assert.StartsWith("clan", clanId);
            Assert.Equal(clanId, (string)player.State["self"]["clanId"]);
            // The clan is then looked up through the clan info request, which must return the
            // given name and the player as leader.
            var info = new Rambo.Clans.ClanInfoRequest(clanId);
            bool found = false;
            info.Complete += r => found = true;
            info.Start();
            ServerFixture.RunUntil(() => found);
            Assert.Equal("Wolves", info.Info.name);
            Assert.Equal("leader", info.Info.members[userId].role);
        }

        /// <summary>
        /// The shared logic over the state the session opened with, as NativeSharedLogic builds it.
        /// </summary>
        private static rambo.Context LocalLogic(SendInitTask init)
        {
            // FindRoot locates the project root from the test binaries so that the shipped
            // defs.json can be read.
            var root = GameServerHost.FindRoot(AppContext.BaseDirectory);
            var context = new rambo.Context(message => { });
            // Patching with an empty group list leaves the definitions as shipped.
            var defs = context.getPatchedDefs(haxe.Json.parse(File.ReadAllText(Path.Combine(root, "001_Rambo", "Assets", "Defs", "defs.json"))), new string[0]);
            context.setDefs(defs);
            // The state is serialized from the init reply's dictionaries and parsed again, because
            // init expects parsed Haxe JSON.
            context.init(haxe.Json.parse(JsonWriter.Serialize(init.Response["state"])), defs, new Array<object>());
            return context;
        }

        /// <summary>
        /// Runs a command locally and makes its batch item, as NativeSharedLogic.Execute does.
        /// </summary>
        private static BatchItem Run(rambo.Context local, int id, long time, string name, params object[] args)
        {
            // The same args array is executed and then stringified, so the batch item carries
            // exactly the parameters the local run used.
            var array = new Array<object>(args);
            var result = local.execute(id, time, name, array);
            // The hash of the local result is what lets the server detect drift, as in the
            // HashMismatch test.
            return new BatchItem(id, time, name, haxe.Json.stringify(array, null, null),
                Runtime.toInt(Reflect.field(result, "hash")), (string)Reflect.field(result, "changesDescription"));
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

            // A room id is "base_" followed by the owner's user id.
            var task = queue.SendSwitch("base_" + otherId);
            ServerFixture.RunUntil(() => completed != null);

            // SwitchRoomTaskStarted reports the very task SendSwitch returned, and the reply's
            // state.map names the other player as owner.
            Assert.Same(task, started);
            var map = (Dictionary<string, object>)((Dictionary<string, object>)task.Response["state"])["map"];
            Assert.Equal(otherId, map["owner"]);
        }

        [Fact]
        public void ServerCommandIsRetriedWhileTheClanIsLocked()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            // The server answers ClanLocked twice, so the command starts three times: two refused
            // attempts and the one that goes through.
            _server.Host.HoldClanLock(userId, 2);
            int attempts = 0;
            bool done = false;

            // The first delegate supplies the command id and time. The last one receives the task,
            // so the test can count every Started event.
            queue.SendServerCommand((out int id, out long time) => { id = 1; time = 1000; }, "clanDonate", "{\"units\":3}", t =>
            {
                t.Started += _ => attempts++;
                t.Complete += _ => done = true;
            });
            ServerFixture.RunUntil(() => done);

            Assert.Equal(3, attempts);
            // Only the accepted attempt is recorded among the player's commands.
            Assert.Equal(new[] { "clanDonate" }, _server.Host.GetPlayer(userId).Commands);
        }

        [Fact]
        public void ServerCommandFailsAfterFiveClanLockedAnswers()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            // Five ClanLocked answers use up the retries, so the task fails with ClanLocked and
            // nothing is recorded.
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
