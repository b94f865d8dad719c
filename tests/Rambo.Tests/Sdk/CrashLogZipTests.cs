/*
 * Calls StatisticSystem's private static CompressLogs by reflection and reads its bytes back as a
 * zip. The test checks each entry's name and its text.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Ionic.Zip;
using Rambo.Statistic;
using Xunit;

namespace Rambo.Tests.Sdk
{
    public class CrashLogZipTests
    {
        /// <summary>
        /// StatisticSystem.CompressLogs, which SendErrorEvent Base64-encodes and posts: one logN.txt entry for each
        /// log, a null log skipped but keeping its number.
        /// </summary>
        [Fact]
        public void CrashLogsAreZippedOneEntryEach()
        {
            var compress = typeof(StatisticSystem).GetMethod("CompressLogs", BindingFlags.NonPublic | BindingFlags.Static);

            // There are three logs; the second is null.
            var zipped = (byte[])compress.Invoke(null, new object[] { new[] { "session log", null, "NullReferenceException at Foo()" } });

            using (var zip = ZipFile.Read(new MemoryStream(zipped)))
            {
                // Names are sorted before the comparison, so the order of entries inside the zip
                // does not matter. The null log leaves no log2.txt.
                Assert.Equal(new[] { "log1.txt", "log3.txt" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n).ToArray());
                Assert.Equal("session log", Read(zip["log1.txt"]));
                Assert.Equal("NullReferenceException at Foo()", Read(zip["log3.txt"]));
            }
        }

        /// <summary>
        /// Reads the whole entry as text.
        /// </summary>
        private static string Read(ZipEntry entry)
        {
            using (var reader = new StreamReader(entry.OpenReader()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
