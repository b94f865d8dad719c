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
        /// Base64, posted to the crash report url.
        /// </summary>
        [Fact]
        public void ACrashOfTheLastSessionIsZippedAndPostedAtTheNextStart()
        {
            var before = _server.Host.Reports("crashReport").Count;
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "crash.log"), "NullReferenceException at Foo()");

            using (new StartedGame(_server))
            {
                // Errors logged during the start are reported to the same url after it.
                var report = _server.Host.Reports("crashReport").Skip(before).First().Split('\n');
                Assert.Contains("ext=zip", report[0]);
                Assert.Contains("error_id=NullReferenceException", report[0]);
                using (var zip = ZipFile.Read(new MemoryStream(Convert.FromBase64String(report[1]))))
                using (var reader = new StreamReader(zip["log2.txt"].OpenReader()))
                {
                    Assert.Equal("NullReferenceException at Foo()", reader.ReadToEnd());
                }
            }
        }
    }
}
