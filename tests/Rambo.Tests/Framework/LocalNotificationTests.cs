using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// Local notifications in the started game: planned when the game goes to the background,
    /// cancelled when it comes back (LocalNotificationManager over AndroidAlarmNotificationService).
    /// </summary>
    [Collection("Server")]
    public class LocalNotificationTests
    {
        private readonly ServerFixture _server;

        public LocalNotificationTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void PausingSchedulesTheRemindersAndResumingCancelsThem()
        {
            using (var game = new StartedGame(_server))
            {
                var alarms = AndroidAlarmNotificationService.Instance;

                EngineLoop.SetPaused(true);
                Assert.Contains("RequareUserActivity1", alarms.GetActiveNotifications());
                Assert.Contains("RequareUserActivity30", alarms.GetActiveNotifications());

                EngineLoop.SetPaused(false);
                Assert.Empty(alarms.GetActiveNotifications());
            }
        }
    }
}
