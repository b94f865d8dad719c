using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Tests.Server;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Reports
{
    /// <summary>The player's steps in the battle reports list of the base's HUD.</summary>
    internal static class ReportSteps
    {
        /// <summary>
        /// A new player (the rival) whose base a started game's player attacks from the world map
        /// cell c3 and wins; returns the report of that battle as the server keeps it for the rival.
        /// </summary>
        public static JsonNode RecordAttackOnRival(ServerFixture server, out string rival)
        {
            server.Reset();
            server.OpenSession(out rival);
            var rivalId = rival;
            using (var game = ViewSteps.StartWithSquad(server, state =>
            {
                // A player who has lost a shield before (no tutorial stage).
                state["self"]["tutorialStagesDone"]["shieldOff0"] = true;
                var cell = state["self"]["globalMap"]["openCells"]["c3"].AsObject();
                cell.Remove("npcMapId");
                cell["playerMapId"] = "base_" + rivalId;
                cell["playerId"] = rivalId;
            }))
            {
                ViewSteps.AttackCellAndDeploy(game);
                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);
                ViewSteps.CloseEndDialog(game);
                game.Sync();
            }
            return server.Host.GetPlayer(rival).BattleResults.Single()["data"]["battleReport"].DeepClone();
        }

        /// <summary>
        /// Starts a game whose new player holds the given reports, with the ids 1, 2 ... in their order.
        /// </summary>
        public static StartedGame StartWithReports(ServerFixture server, params JsonNode[] reports)
        {
            return ModelsGame.Start(server, state =>
            {
                for (int i = 0; i < reports.Length; i++)
                {
                    reports[i]["id"] = i + 1;
                    state["self"]["battleReports"][(i + 1).ToString()] = reports[i];
                }
            });
        }

        /// <summary>Another player's attack on the player's base, as the player's report of it.</summary>
        public static JsonNode Attack(string aggressorId, bool success, long time)
        {
            return JsonNode.Parse("{\"type\": \"player\", \"aggressorId\": \"" + aggressorId + "\", \"aggressorMapId\": \"base_" + aggressorId + "\", "
                + "\"aggressorName\": \"rival\", \"aggressorLevel\": 0, \"aggressorRating\": 0, \"targetType\": \"playerBase\", "
                + "\"targetLevel\": 0, \"targetMapId\": \"\", \"canRevenge\": " + (success ? "true" : "false") + ", \"success\": " + (success ? "true" : "false") + ", "
                + "\"viewed\": false, \"lostRating\": 0, \"lostResources\": {}, \"squads\": [], \"time\": " + time + "}");
        }

        /// <summary>Presses the HUD's battle reports button; returns the list's cells, newest first.</summary>
        public static BattleReportCell[] OpenReports(StartedGame game)
        {
            game.GuiManager.TryGet<ScreenMain>().OnBattleReportsButton();
            game.RunFrames(2);
            return Object.FindObjectsOfType<BattleReportCell>();
        }
    }
}
