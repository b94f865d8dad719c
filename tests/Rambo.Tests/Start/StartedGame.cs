using System;
using System.IO;
using System.Reflection;
using Player;
using Rambo.Gui;
using Rambo.SharedLogic;
using Rambo.Tests.Server;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Start
{
    /// <summary>
    /// A game started as the Player starts it, against the server stand-in, up to the player's base;
    /// the jobs' tests drive it from there as the player would. Tests that use it join the "Server"
    /// collection; each test starts a game of its own (a new player, past the tutorial unless asked).
    /// </summary>
    public sealed class StartedGame : IDisposable
    {
        private readonly string _overrideConfig = Path.Combine(Application.persistentDataPath, "config.json");
        private readonly string _savedLanguage;
        private readonly bool _languageSet;

        /// <param name="player">A player the server has already, who signs in again on this device.</param>
        /// <param name="language">The language the options saved before this start (as after their reload); the
        /// saved choice goes back when the game ends.</param>
        public StartedGame(ServerFixture server, bool inTutorial = false, GameServer.ServerPlayer player = null, string language = null)
        {
            Server = server;
            if (language != null)
            {
                _savedLanguage = Rambo.Utils.Preferences.Locale;
                _languageSet = true;
                Rambo.Utils.Preferences.Locale = language;
            }
            server.Host.NewPlayersInTutorial = inTutorial;
            EngineLoop.Clear();
            EngineLoop.LoadLevel = level => FirstScene.Create();
            File.WriteAllText(_overrideConfig, "{\"serverUrl\": \"" + server.Host.BaseUrl + "\", \"maxRetries\": 0}");
            new Elravan.Auth.AuthManager(null, null, null, null).Clear();
            if (player != null)
            {
                // The keys the AuthManager keeps the player's sign-in under.
                PlayerPrefs.SetString("auth_user_id", player.UserId);
                PlayerPrefs.SetString("auth_key", player.AuthKey);
            }
            // A new process: no reload dialog is pending from a game an earlier test left.
            typeof(GameStateManager).GetField("_sendBatchDisabled", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            // ... and no blocking overlay is retained by a server command an earlier game left unanswered.
            typeof(BlockingOverlay).GetField("_retainCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            // ... and chest reveals skip again, as before a tutorial stage that an earlier game left turned it off.
            Rambo.Fx.Chest.ChestController.DisableSkipAnimation = false;
            FirstScene.Create();
            // A generous budget: a passing start returns as soon as the base shows, a busy machine is slow.
            var report = Program.Play(TimeSpan.FromSeconds(300));
            Assert.StartsWith(Program.BaseShown, report);
        }

        public ServerFixture Server { get; }

        public DataCenter DataCenter => (DataCenter)Field("_dataCenter");

        public GuiManager GuiManager => (GuiManager)Field("_guiManager");

        public ISharedLogic Logic => (ISharedLogic)Field("_sharedLogic");

        /// <summary>Runs frames until the condition holds (server replies come in the background).</summary>
        public void RunUntil(Func<bool> condition, double seconds = 60)
        {
            ServerFixture.RunUntil(condition, seconds);
        }

        public void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        /// <summary>Runs frames until every command sent has been answered by the server.</summary>
        public void Sync()
        {
            var batch = GameStateManager.SendBatch(true);
            RunUntil(() => batch.Response != null);
        }

        public void Dispose()
        {
            Server.Host.NewPlayersInTutorial = true;
            if (_languageSet && _savedLanguage == null)
            {
                // The key Preferences keeps the language under: a device that had chosen none has none again.
                PlayerPrefs.DeleteKey("locale");
            }
            else if (_languageSet)
            {
                Rambo.Utils.Preferences.Locale = _savedLanguage;
            }
            File.Delete(_overrideConfig);
            EngineLoop.LoadLevel = null;
            EngineLoop.Clear();
            // A battle the test left running ends with its game, at normal speed, as in a new process.
            rambo.battle.State.instance = null;
            Time.timeScale = 1f;
        }

        private static object Field(string name)
        {
            return typeof(GameStateManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }
    }
}
