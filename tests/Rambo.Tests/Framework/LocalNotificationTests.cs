using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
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

        /// <summary>
        /// An upgrade's reminder is planned on a pause; the upgrade is then sped up, and the next
        /// pause plans no reminder for it.
        /// </summary>
        [Fact]
        public void AnUpgradeFinishedAfterAPauseIsNotRemindedOnTheNextPause()
        {
            using (var game = new StartedGame(_server))
            {
                var alarms = AndroidAlarmNotificationService.Instance;
                var headquarters = game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single();
                ViewSteps.PressMenuButton(game, headquarters, "Upgrade");
                GuiSteps.Click(game.GuiManager.TryGet<UpgradeDialog>(), "OnUpgradeClicked");
                game.Sync();
                EngineLoop.SetPaused(true);
                Assert.Contains(alarms.GetActiveNotifications(), id => id.StartsWith("UpgradeBuildingComplete_"));
                EngineLoop.SetPaused(false);

                ViewSteps.PressMenuButton(game, headquarters, "SpeedUp");
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();
                EngineLoop.SetPaused(true);

                Assert.DoesNotContain(alarms.GetActiveNotifications(), id => id.StartsWith("UpgradeBuildingComplete_"));
                EngineLoop.SetPaused(false);
            }
        }
    }
}
