using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Tests.Server;
using Rambo.Gui.Controllers.PreviewScreens;
using Elravan.Social;
using Rambo.Gui.Controllers.Elements;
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
        /// replayed from the list: the replay's battle runs to its end, again when watched again,
        /// and leaving it leads home.
        /// </summary>
        [Fact]
        public void AReportsReplayRunsToItsEnd()
        {
            var report = ReportSteps.RecordAttackOnRival(_server, out _);
            using (var game = ReportSteps.StartWithReports(_server, report))
            {
                var cell = ReportSteps.OpenReports(game).Single();
                cell.OnTap();
                game.RunFrames(1);

                Object.FindObjectOfType<BattleReportInfo>().OnReplayClicked();
                game.RunUntil(() => GameStateManager.GameState.IsFight && game.GuiManager.TryGet<ScreenReplay>() != null);
                var replay = game.GuiManager.TryGet<ScreenReplay>();
                // The finished replay's menu takes the place of the squads; its start (the deploy,
                // 100 ms in) runs at the game's pace.
                var squads = GuiSteps.Get<RectTransform>(replay, "_squadsContainer").gameObject;
                game.RunFrames(10);
                Views.ViewSteps.RunBattleUntil(game, () => !squads.activeSelf);

                // The recorded battle is fought again to the same end.
                Assert.Equal((bool)report["success"], rambo.battle.State.instance.getResult().victory);

                // Watched again, it runs once more from its start to the same end (its screen shown anew
                // over the loading screen); a frame at the game's pace first.
                game.RunFrames(1);
                replay.OnPlayAgainClicked();
                game.RunUntil(() => game.GuiManager.TryGet<ScreenReplay>() != null && game.GuiManager.TryGet<ScreenReplay>() != replay);
                replay = game.GuiManager.TryGet<ScreenReplay>();
                squads = GuiSteps.Get<RectTransform>(replay, "_squadsContainer").gameObject;
                Assert.True(squads.activeSelf);
                game.RunFrames(10);
                Views.ViewSteps.RunBattleUntil(game, () => !squads.activeSelf);
                Assert.Equal((bool)report["success"], rambo.battle.State.instance.getResult().victory);
                replay.OnBackButtonClicked();
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
            }
        }

        /// <summary>
        /// A player whose base was attacked while away signs in: the battle's result comes with the
        /// sign-in, and the report is in the list. The attack destroyed the headquarters: signed in
        /// again within their restore time, the player sees the base with the ruins, and again back
        /// from the attack's replay.
        /// </summary>
        [Fact]
        public void APlayerAttackedWhileAwaySignsInAndSeesTheReportAndTheBase()
        {
            string rivalId;
            var report = ReportSteps.RecordAttackOnRival(_server, out rivalId);
            var rival = _server.Host.GetPlayer(rivalId);
            using (var game = new StartedGame(_server, player: rival))
            {
                Assert.Equal(rival.UserId, game.Logic.Data.self.userId);
                var cell = ReportSteps.OpenReports(game).Single();
                Assert.Equal((string)report["aggressorId"], cell.Data.aggressorId);
            }
            using (var game = new StartedGame(_server, player: rival))
            {
                AssertTheBaseShowsItsRuins(game);
                ReportSteps.OpenReports(game).Single().OnTap();
                game.RunFrames(1);
                Object.FindObjectOfType<BattleReportInfo>().OnReplayClicked();
                game.RunUntil(() => GameStateManager.GameState.IsFight && game.GuiManager.TryGet<ScreenReplay>() != null);
                game.RunFrames(10);
                game.GuiManager.TryGet<ScreenReplay>().OnBackButtonClicked();
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
                AssertTheBaseShowsItsRuins(game);
            }
        }

        private static void AssertTheBaseShowsItsRuins(StartedGame game)
        {
            var views = game.DataCenter.MapView.GetMapItemViews().ToList();
            Assert.Equal(game.DataCenter.MapModel.GetMapItems().Count(), views.Count);
            Assert.All(views, view => Assert.NotNull(view.ViewData));
            Assert.StartsWith("headquarters_destroyed", views.OfType<Rambo.Views.HeadquartersView>().Single().ViewData.name);
        }

        /// <summary>
        /// The list shows the newest report first, each titled by its outcome. A failed attack on the base offers its share
        /// button (which connects to Facebook first); a successful one offers revenge, whose
        /// preview shows the aggressor's base.
        /// </summary>
        [Fact]
        public void TheListOffersShareForAFailedAttackAndRevengeForASuccessfulOne()
        {
            _server.Reset();
            string rival;
            _server.OpenSession(out rival);
            SocialManager.Instance.Uninit();
            using (var game = ReportSteps.StartWithReports(_server, ReportSteps.Attack(rival, true, 1000), ReportSteps.Attack(rival, false, 2000)))
            {
                var cells = ReportSteps.OpenReports(game);
                Assert.Equal(new[] { 2, 1 }, cells.Select(c => c.Data.id.Value));
                Assert.Equal(new[] { "Your base held off an attack", "Your base was raided" }, cells.Select(c => GuiSteps.Get<UnityEngine.UI.Text>(c, "_text").text));

                cells[0].OnTap();
                var failed = Object.FindObjectOfType<BattleReportInfo>();
                var share = GuiSteps.Get<FacebookButton>(failed, "_shareButton");
                Assert.True(share.gameObject.activeSelf);
                Assert.False(GuiSteps.Get<GameObject>(failed, "_revengeBlock").activeSelf);
                try
                {
                    share.onClick.Invoke();
                    Assert.True(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook));
                    // Connected, the report is not shared from here: the button is turned off.
                    Assert.False(share.interactable);
                }
                finally
                {
                    SocialManager.Instance.Logout(SocialPlatform.Facebook);
                    SocialManager.Instance.Uninit();
                }

                cells[1].OnTap();
                game.RunFrames(1);
                var won = Object.FindObjectOfType<BattleReportInfo>();
                Assert.True(GuiSteps.Get<GameObject>(won, "_revengeBlock").activeSelf);
                won.OnPreviewClicked();
                game.RunUntil(() => game.GuiManager.TryGet<ScreenRevengePreview>() != null);
                Assert.Equal("base_" + rival, game.Logic.Data.map.id);
                Assert.Equal("Go home", GuiSteps.Get<Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens.LocalScreenBackButton>(game.GuiManager.TryGet<ScreenRevengePreview>(), "_homeButton").label.text);
            }
        }

        /// <summary>
        /// A successful attack's report: its revenge, from the preview's attack button, is fought on
        /// the aggressor's base to its end window, the result sent, and leads home.
        /// </summary>
        [Fact]
        public void ARevengeIsFoughtToItsEnd()
        {
            _server.Reset();
            string rival;
            _server.OpenSession(out rival);
            using (var game = Views.ViewSteps.StartWithSquad(_server, state =>
            {
                // A player who has lost a shield before (no tutorial stage).
                state["self"]["tutorialStagesDone"]["shieldOff0"] = true;
                var report = ReportSteps.Attack(rival, true, 1000);
                report["id"] = 1;
                state["self"]["battleReports"]["1"] = report;
            }))
            {
                ReportSteps.OpenReports(game).Single().OnTap();
                game.RunFrames(1);
                Object.FindObjectOfType<BattleReportInfo>().OnPreviewClicked();
                game.RunUntil(() => game.GuiManager.TryGet<ScreenRevengePreview>() != null);
                Rambo.Battle.BattleVisualizer visualizer = null;
                GameStateManager.SwitchComplete += v => visualizer = v;
                GuiSteps.Get<UnityEngine.UI.Button>(game.GuiManager.TryGet<ScreenRevengePreview>(), "_attackButton").onClick.Invoke();
                game.RunUntil(() => visualizer != null);
                Assert.Equal("base_" + rival, game.Logic.Data.map.id);
                Views.ViewSteps.Deploy(game, visualizer.BattleTool);

                Views.ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);
                game.Sync();
                Assert.Contains("battleEnd", GuiSteps.ServerCommands(game));
                Views.ViewSteps.CloseEndDialog(game);
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
                Assert.Equal(game.Logic.Data.self.primaryMap, game.Logic.Data.map.id);
            }
        }

        /// <summary>
        /// The base's reports are marked viewed, the clan war's stay new; the clan war's reports
        /// alone are removed (as on leaving a clan). Both reach the server.
        /// </summary>
        [Fact]
        public void ReportsAreMarkedViewedAndClanWarReportsRemoved()
        {
            var clanWar = ReportSteps.Attack("1", true, 2000);
            clanWar["type"] = "clanWarBegin";
            using (var game = ReportSteps.StartWithReports(_server, ReportSteps.Attack("1", false, 1000), clanWar))
            {
                var reports = game.DataCenter.BattleReportsManager;
                Assert.Equal(1, reports.NewBattleReportsCount());

                reports.MarkReportsAsViewed();
                Assert.Equal(0, reports.NewBattleReportsCount());
                Assert.False(game.Logic.Data.self.battleReports[2].viewed);
                reports.RemoveAllClanBattleReports();
                game.Sync();

                Assert.Equal(new[] { 1 }, game.Logic.Data.self.battleReports.Keys);
                var stored = _server.Host.GetPlayer(game.Logic.Data.self.userId).State["self"]["battleReports"].AsObject();
                Assert.Equal(new[] { "1" }, stored.Select(r => r.Key));
                Assert.True((bool)stored["1"]["viewed"]);
            }
        }
    }
}
