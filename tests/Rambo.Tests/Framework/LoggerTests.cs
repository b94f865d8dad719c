/*
 * Checks that Logger gives each session its own file, keeps the previous session readable, ignores
 * lines logged between Dispose and the next StartNewSession, and keeps both the file-size and
 * file-count limits. The test runs in the "Framework globals" collection because it changes the
 * shared Logger.Instance.
 */
using System.IO;
using Elravan.Log;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// The session log files GameStateManager writes through Logger and the crash reports read.
    /// </summary>
    [Collection("Framework globals")]
    public class LoggerTests
    {
        [Fact]
        public void EachSessionHasItsFileThePreviousOneIsKeptAndLimitsHold()
        {
            var logger = Logger.Instance;
            logger.MaxLogFiles = 2;
            // The first session's lines are still expected in its log with a size limit of 0, so
            // here zero does not block writing.
            logger.MaxLogFileSize = 0;
            logger.StartNewSession();
            logger.OnLogging("first session", "trace", LogType.Log);
            logger.OnLogging("broke", "at Here()", LogType.Error);
            Assert.Contains("broke", logger.GetCurSessionLog());
            Assert.Contains("at Here()", logger.GetCurSessionLog());

            // GameStateManager disposes the logger on reload and starts the next session with it.
            logger.Dispose();
            logger.OnLogging("after dispose", "", LogType.Log);
            logger.StartNewSession();
            // The limit is set after the second session starts: "second session" must fit within
            // 20, and the next line must be dropped.
            logger.MaxLogFileSize = 20;
            logger.OnLogging("second session", "", LogType.Warning);
            logger.OnLogging("over the size limit", "", LogType.Log);

            Assert.Contains("first session", logger.GetPrevSessionLog());
            Assert.DoesNotContain("after dispose", logger.GetPrevSessionLog());
            Assert.Contains("second session", logger.GetCurSessionLog());
            Assert.DoesNotContain("over the size limit", logger.GetCurSessionLog());
            // With MaxLogFiles at 2, only two session files may be left in the Logs folder under
            // persistentDataPath.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Logs"), "session_*.txt").Length);
        }
    }
}
