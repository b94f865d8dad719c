/*
 * Runs the first two loading tasks against the test server and checks the merged config. An
 * override file in Unity's persistent data path points the config at the test server with no
 * retries. The file is written before the queue starts and deleted afterwards even if the wait
 * throws. The status reply then supplies the endpoint URLs, and the locale URL follows the Lang
 * set after load.
 */
using System.IO;
using Elravan.Server;
using Rambo.Configuration;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Rambo.Tests.Server;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Start
{
    [Collection("Server")]
    public class ConfigTests
    {
        private readonly ServerFixture _server;

        public ConfigTests(ServerFixture server)
        {
            _server = server;
            // xUnit builds the class once per test, so the server is reset before every test.
            server.Reset();
        }

        /// <summary>
        /// The first two loading tasks: the config from the main and platform resources and the
        /// override file, then the server status merging its routes into it.
        /// </summary>
        [Fact]
        public void ConfigLayersItsSourcesAndTheStatusGivesTheUrls()
        {
            var overrideConfig = Path.Combine(Application.persistentDataPath, "config.json");
            // The override file wins over the resources for serverUrl and maxRetries, as the
            // MaxRetries of 0 below shows.
            File.WriteAllText(overrideConfig, "{\"serverUrl\": \"" + _server.Host.BaseUrl + "\", \"maxRetries\": 0}");
            try
            {
                var queue = new LoadingQueue();
                queue.Add(new InitConfigTask());
                queue.Add(new GetStatusTask());
                bool done = false;
                queue.Complete += q => done = true;
                queue.Start();
                // Pumps until the queue's Complete event sets done.
                ServerFixture.RunUntil(() => done);
            }
            finally
            {
                File.Delete(overrideConfig);
            }

            var config = Config.Instance;
            Assert.Equal("1.0.0", config.Version);
            Assert.Equal("android", config.Platform);
            Assert.Equal(0, config.MaxRetries);
            Assert.Equal(_server.Host.BaseUrl + "/status", config.GetUrl(UrlType.AppState));
            Assert.Equal(_server.Host.BaseUrl + "/init", config.GetUrl(UrlType.Init));
            Assert.Equal(config.DefsUrl, config.GetUrl(UrlType.JsonDefs));
            // DefsUrl carries the defs version, so a new defs version gives a new URL.
            Assert.EndsWith("." + config.DefsVersion + ".json", config.DefsUrl);
            config.Lang = "ru";
            // The locale URL is built from Lang when it is asked for, so the change takes effect
            // at once.
            Assert.Equal(_server.Host.BaseUrl + "/locale/ru.json", config.GetUrl(UrlType.Locales));
        }
    }
}
