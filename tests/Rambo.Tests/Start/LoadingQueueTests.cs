/*
 * Checks that a LoadingQueue runs its tasks one after another in the order added, with the pending
 * weight dropping to zero once all finish. It also checks that a failing task stops the queue:
 * Error fires, later tasks never start, and Complete never fires. Queue sets up a fresh config and
 * HTTP helper before building each queue, so each run points at its own server URL.
 */
using System.Collections.Generic;
using Elravan.Server;
using Rambo.Configuration;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Rambo.Tests.Server;
using Xunit;

namespace Rambo.Tests.Start
{
    /// <summary>
    /// The loading tasks of the start, run by the LoadingQueue as the Initializer runs them.
    /// </summary>
    [Collection("Server")]
    public class LoadingQueueTests
    {
        private readonly ServerFixture _server;

        public LoadingQueueTests(ServerFixture server)
        {
            _server = server;
            server.Reset();
        }

        [Fact]
        public void TasksCompleteInTheOrderAddedAndTheFirstFailureStopsTheRest()
        {
            var completed = new List<ILoadingTask>();
            var queue = Queue(_server.Host.BaseUrl, out var plugins, out var manifest, out var magic);
            var done = false;
            queue.TaskComplete += completed.Add;
            queue.Complete += q => done = true;
            // Read before Start, when it is the sum of the three task weights; after the run it is
            // 0.
            var weight = queue.Weight;

            queue.Start();
            ServerFixture.RunUntil(() => done);

            Assert.Equal(new ILoadingTask[] { plugins, manifest, magic }, completed);
            Assert.NotNull(manifest.Manifest);
            Assert.Equal(plugins.Weight + manifest.Weight + magic.Weight, weight);
            Assert.Equal(0, queue.Weight);

            // No server: the manifest fails, and the task after it never starts.
            completed.Clear();
            // Nothing answers at this URL, so the manifest request fails, and maxRetries of 0
            // means it is not retried.
            queue = Queue("http://127.0.0.1:9", out plugins, out manifest, out magic);
            ILoadingTask failed = null;
            var completedAfterFailure = false;
            queue.TaskComplete += completed.Add;
            queue.Error += t => failed = t;
            queue.Complete += q => completedAfterFailure = true;

            queue.Start();
            // Waits on Error, because Complete never fires in this run.
            ServerFixture.RunUntil(() => failed != null);

            Assert.Same(manifest, failed);
            Assert.Equal(new ILoadingTask[] { plugins }, completed);
            Assert.False(completedAfterFailure);
        }

        private static LoadingQueue Queue(string serverUrl, out InitPluginsTask plugins, out LoadManifestTask manifest, out MagicTask magic)
        {
            // A new config holding serverUrl and no retries is made and set as the HTTP helper
            // before the tasks are created.
            Config.Create().AppendConfig("{\"serverUrl\": \"" + serverUrl + "\", \"maxRetries\": 0}");
            HttpRequest.SetHelper(Config.Instance);

            var queue = new LoadingQueue();
            queue.Add(plugins = new InitPluginsTask());
            queue.Add(manifest = new LoadManifestTask());
            queue.Add(magic = new MagicTask());
            return queue;
        }
    }
}
