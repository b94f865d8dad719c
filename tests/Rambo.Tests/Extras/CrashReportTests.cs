using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Extras
{
    [Collection("Server")]
    public class CrashReportTests
    {
        private readonly ServerFixture _server;

        public CrashReportTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The crash log an uncaught exception left is reported as the game starts again: zipped,
        /// Base64, posted to the crash report url, naming the player whose session crashed.
        /// </summary>
        [Fact]
        public void ACrashOfTheLastSessionIsZippedAndPostedAtTheNextStart()
        {
            using (var game = new StartedGame(_server))
            {
                var before = _server.Host.Reports("crashReport").Count;
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "crash.log"), "NullReferenceException at Foo()");

                // The game starts again, as after the crash.
                Rambo.GameStateManager.ReloadApp("test");
                Assert.StartsWith(Player.Program.BaseShown, Player.Program.Play(TimeSpan.FromSeconds(300)));

                // Errors logged meanwhile are reported to the same url.
                var report = _server.Host.Reports("crashReport").Skip(before).First(r => r.Contains("error_id=NullReferenceException%20at")).Split('\n');
                Assert.Contains("ext=zip", report[0]);
                Assert.Contains("user_id=" + game.Logic.Data.self.userId + "&", report[0]);
                using (var zip = ZipFile.Read(new MemoryStream(Convert.FromBase64String(report[1]))))
                using (var reader = new StreamReader(zip["log2.txt"].OpenReader()))
                {
                    Assert.Equal("NullReferenceException at Foo()", reader.ReadToEnd());
                }
            }
        }
    }
}
