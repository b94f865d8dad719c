using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Player;
using Rambo.Auth;
using Rambo.Configuration;
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Start
{
    /// <summary>
    /// The game started as the Player starts it: the first scene, then frames, against the game
    /// server stand-in named by the override config (persistentDataPath/config.json).
    /// </summary>
    [Collection("Server")]
    public class StartTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private readonly string _overrideConfig = Path.Combine(Application.persistentDataPath, "config.json");

        public StartTests(ServerFixture server)
        {
            EngineLoop.Clear();
            EngineLoop.LoadLevel = level => FirstScene.Create();
            WriteOverrideConfig(server.Host.BaseUrl);
            // Credentials saved by another run name a player this server does not know.
            new Elravan.Auth.AuthManager(null, null, null, null).Clear();
        }

        public void Dispose()
        {
            File.Delete(_overrideConfig);
            EngineLoop.LoadLevel = null;
            EngineLoop.Clear();
        }

        [Fact]
        public void GameStartsAgainstTheServerAndShowsTheBase()
        {
            FirstScene.Create();

            Assert.StartsWith(Program.BaseShown, Program.Play(Timeout));
            Assert.True(GameStateManager.GameState.IsLocation);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ScreenMain>());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ScreenLocal>());
            // The loading screen closes only when the last loading task has completed.
            Assert.Null(UnityEngine.Object.FindObjectOfType<ScreenLoading>());
        }

        [Fact]
        public void WithTheServerStoppedTheStartEndsInTheReloadDialog()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            WriteOverrideConfig("http://127.0.0.1:" + closedPort);
            FirstScene.Create();

            Assert.StartsWith(Program.ReloadDialog, Program.Play(Timeout));
            Assert.Null(UnityEngine.Object.FindObjectOfType<ScreenMain>());
        }

        [Fact]
        public void AReloadAfterAnAuthChangeStartsAgainFromTheFirstTask()
        {
            FirstScene.Create();
            Assert.StartsWith(Program.BaseShown, Program.Play(Timeout));
            var firstConfig = Config.Instance;

            new AuthChangedReloader().ReloadApp();
            EngineLoop.RunFrame();
            Assert.False(GameStateManager.GameState.IsLocation);

            Assert.StartsWith(Program.BaseShown, Program.Play(Timeout));
            // The config task, the first one, made the config anew.
            Assert.NotSame(firstConfig, Config.Instance);
        }

        /// <summary>
        /// Points the client at the given server, with no retries of a failed request.
        /// </summary>
        private void WriteOverrideConfig(string serverUrl)
        {
            File.WriteAllText(_overrideConfig, "{\"serverUrl\": \"" + serverUrl + "\", \"maxRetries\": 0}");
        }
    }
}
