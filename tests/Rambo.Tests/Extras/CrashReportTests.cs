using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Rambo.Configuration;
using Rambo.Statistic;
using Rambo.Tests.Server;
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
        /// A crash of the last session goes to the crash report url from the server's status: zipped, Base64, posted.
        /// </summary>
        [Fact]
        public void ACrashIsZippedAndPosted()
        {
            Config.Create().AppendConfig("{\"crashReportUrl\": \"" + _server.Host.BaseUrl + "/crashReport\"}");
            var before = _server.Host.Reports("crashReport").Count;

            StatisticSystem.ReportCrash("NullReferenceException at Foo()");
            ServerFixture.RunUntil(() => _server.Host.Reports("crashReport").Count > before);

            var report = _server.Host.Reports("crashReport").Last().Split('\n');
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
