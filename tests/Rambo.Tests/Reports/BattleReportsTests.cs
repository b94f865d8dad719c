using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Tests.Server;
using Rambo.Tests.Gui;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Reports
{
    /// <summary>The battle reports of the base: the list the HUD opens, a report's replay, revenge and share.</summary>
    [Collection("Server")]
    public class BattleReportsTests
    {
        private readonly ServerFixture _server;

        public BattleReportsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The report of an attack the server recorded (another player's, on a rival's base) is
        /// replayed from the list: the replay's battle runs to its end and the replay screen
        /// offers to leave or watch again.
        /// </summary>
        [Fact]
        public void AReportsReplayRunsToItsEnd()
        {
            var report = ReportSteps.RecordAttackOnRival(_server);
            _server.Host.ShapeNewPlayer = state => state["self"]["battleReports"]["1"] = report;
            StartedGame started;
            try
            {
                started = new StartedGame(_server);
            }
            finally
            {
                _server.Host.ShapeNewPlayer = null;
            }
            using (var game = started)
            {
                var cell = ReportSteps.OpenReports(game).Single();
                cell.OnTap();
                game.RunFrames(1);

                Object.FindObjectOfType<BattleReportInfo>().OnReplayClicked();
                game.RunUntil(() => GameStateManager.GameState.IsFight && game.GuiManager.TryGet<ScreenReplay>() != null);
                var replay = game.GuiManager.TryGet<ScreenReplay>();
                // The finished replay's menu takes the place of the squads.
                var squads = GuiSteps.Get<RectTransform>(replay, "_squadsContainer").gameObject;
                Views.ViewSteps.RunBattleUntil(game, () => !squads.activeSelf);

                // The recorded battle is fought again to the same end.
                Assert.Equal((bool)report["success"], rambo.battle.State.instance.getResult().victory);
                replay.OnBackButtonClicked();
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
            }
        }
    }
}
