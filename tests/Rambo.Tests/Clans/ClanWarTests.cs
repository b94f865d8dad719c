using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine;
using Rambo.Tests.Server;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ClanWarTests
    {
        private readonly ServerFixture _server;

        public ClanWarTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AMemberDonatesTwiceSetsTheWarSquadsHeroAndUnitsFightsTheWarToItsEndAndCollectsItsRewardsTrucks()
        {
            var enemyId = ClanSteps.EnemyClanSearching(_server);
            using (var game = ModelsGame.Start(_server, WarMember))
            {
                ClanSteps.StartWar(game);
                Assert.Equal(enemyId, game.Logic.Clan.war.enemyClanId);
                // The carrier's war panel names the stage once the enemy clan's info is in.
                game.RunUntil(() => game.GuiManager.TryGet<ScreenCarrierMain>() != null && GuiSteps.Get<ClanWarPanel>(game.GuiManager.TryGet<ScreenCarrierMain>(), "_warPanel") != null);
                Assert.Equal("Clan war: Scouting", GuiSteps.Get<Text>(GuiSteps.Get<ClanWarPanel>(game.GuiManager.TryGet<ScreenCarrierMain>(), "_warPanel"), "_header").text);
                // Two donations in one opening of the bank: the client gets the changes of both, so its next
                // batched commands (the squad's) run on the server's state.
                ClanSteps.Donate(game, ("bucks", 100), ("wood", 100));

                // The scout stage and the first period end: in the second period an enemy member's base is attacked.
                foreach (var stage in new[] { "scout", "firstPeriod" })
                {
                    _server.Host.EndClanWarStage(game.Logic.Clan.id);
                    ClanSteps.ClanUpdates(game, () => game.Logic.Clan.war.stage != stage);
                }

                // The war's units dialog, on the current attack's tab, from the enemy member's base preview: the
                // carrier's clan war button, the enemy member's ship on the clan map, its popup's button and the
                // preview's add squad button.
                var preview = ClanSteps.EnemyPreview(game, carrier: false);
                // The squad's hero is picked from the hero screen's list, its units trained in the unit select dialog.
                var bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                ClanSteps.SetWarSquad(game, preview);
                Assert.Equal(7, game.Logic.Data.self.clanWarSquads[2][2].heroId);
                Assert.Equal("rifleman", game.Logic.Data.self.clanWarSquads[2][2].units.defId);
                Assert.True(game.DataCenter.PlayerModel.GetResource("bucks") < bucks);
                game.Sync();

                // The preview's attack button: the battle on the enemy member's base, the war squad deployed, fought to its end.
                ClanSteps.Attack(game, preview);
                Assert.True(rambo.battle.State.instance.getResult().victory);
                ViewSteps.CloseEndDialog(game);
                game.RunUntil(() => GameStateManager.GameState.IsClanGlobalMap);

                // The war's last stage ends: the clan's result comes, and its report opens the war's end window, with
                // the points of the win (the member's first win points, clan.war.winPoints in defs.json) and the clan's reward.
                _server.Host.EndClanWarStage(game.Logic.Clan.id);
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.war == null);
                game.RunUntil(() => game.GuiManager.TryGet<ClanWarEndWindow>() != null);
                var window = game.GuiManager.TryGet<ClanWarEndWindow>();
                Assert.Equal(game.Logic.Clan.name, GuiSteps.Get<Text>(window, "_clanName1").text);
                Assert.Equal("100", GuiSteps.Get<Text>(window, "_clanScore1").text);
                Assert.False(GuiSteps.Get<Text>(window, "_clanNoRewards").gameObject.activeSelf);
                // Its stats: the member's one attack, its win, and the clan's own carrier untouched.
                var stats = GuiSteps.Get<List<ClanWarEndWindow.Stats>>(window, "_stats");
                Assert.Equal(new[] { "1", "1", "100 %" }, stats.Select(stat => stat.value1.text));
                Assert.Null(game.Logic.Clan.war);

                // The end window closes to the carrier, where the reward's trucks (the clan headquarters' clanWarReward in
                // defs.json: 1000 wood, 500 bucks) stand, one a resource.
                window.Close();
                game.RunUntil(() => game.GuiManager.TryGet<ScreenCarrierMain>() != null && Object.FindObjectsOfType<PickupView>().Length == 2);
                var clanWood = game.DataCenter.ClanManager.GetResource("wood");
                var clanBucks = game.DataCenter.ClanManager.GetResource("bucks");

                // A tap on each truck collects its resource into the clan's storage.
                foreach (var truck in Object.FindObjectsOfType<PickupView>())
                {
                    truck.OnClicked();
                }
                game.RunUntil(() => game.Logic.Clan.unusedReward.Count == 0);
                Assert.Equal(clanWood + 1000, game.DataCenter.ClanManager.GetResource("wood"));
                Assert.Equal(clanBucks + 500, game.DataCenter.ClanManager.GetResource("bucks"));
            }
        }

        [Fact]
        public void TheEnemyCarrierAttackedFromItsPreviewCountsItsDamageInTheWarsPoints()
        {
            ClanSteps.EnemyClanSearching(_server);
            using (var game = ModelsGame.Start(_server, WarMember))
            {
                ClanSteps.StartWar(game);
                // The scout stage ends: in the first period the enemy carrier can be attacked.
                _server.Host.EndClanWarStage(game.Logic.Clan.id);
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.war.stage == "firstPeriod");

                // The enemy carrier's preview: the carrier's clan war button, the enemy carrier on the clan map and
                // its popup's button; the war squad is set from the preview's add squad button.
                var preview = ClanSteps.EnemyPreview(game, carrier: true);
                ClanSteps.SetWarSquad(game, preview);
                game.Sync();

                // The preview's attack button: the battle on the enemy carrier, the war squad deployed, fought to its end.
                ClanSteps.Attack(game, preview);
                // The carrier's headquarters destroyed: its whole health is worth 10 points a percent (clan.war.carrierWarPoints
                // in defs.json), shown in the end dialog and in the war panel of the clan map the player is back on.
                Assert.Equal(0, rambo.battle.State.instance.getResult().damage.@get(1));
                Assert.Equal("1 000", GuiSteps.Get<Text>(Object.FindObjectOfType<BattleEndDialog>(), "_clanWarPointsEarned").text);
                ViewSteps.CloseEndDialog(game);
                game.RunUntil(() => GameStateManager.GameState.IsClanGlobalMap && game.GuiManager.TryGet<ScreenWar>() != null
                    && GuiSteps.Get<ClanWarPanel>(game.GuiManager.TryGet<ScreenWar>(), "_warPanel") != null);
                Assert.Equal("1000", GuiSteps.Get<Text>(GuiSteps.Get<ClanWarPanel>(game.GuiManager.TryGet<ScreenWar>(), "_warPanel"), "_ownWarPoints").text);
            }
        }

        [Fact]
        public void TheCarriersDeployTransportShowsTheTransportsLeftInItsDialog()
        {
            ClanSteps.EnemyClanSearching(_server);
            using (var game = new StartedGame(_server))
            {
                ClanSteps.StartWar(game);

                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<DeployTransportView>().Single(), "Info");

                var dialog = game.GuiManager.TryGet<DeployTransportDialog>();
                Assert.NotNull(dialog);
                // The war's scout stage leaves each member one transport (clan.war.stages in defs.json).
                Assert.Equal("1", GuiSteps.Get<Text>(dialog, "_availableValue").text);
            }
        }

        [Fact]
        public void AWarStartedOnTheCarrierPutsItsDeployTransportOnTheScoutStagesCooldown()
        {
            ClanSteps.EnemyClanSearching(_server);
            using (var game = new StartedGame(_server))
            {
                ClanSteps.StartWar(game);

                // The war began while the carrier was shown: its scout stage is the transport's cooldown.
                var transport = game.DataCenter.MapModel.GetMapItems().OfType<Rambo.Models.DeployTransportModel>().Single();
                Assert.NotNull(transport.TickingStateInfo);
                Assert.True(transport.TickingStateInfo.GetRemainingTime() > 0);
            }
        }

        /// <summary>A member with a hero (7) and riflemen for the war squads, and the squad of their second training ground.</summary>
        private static void WarMember(JsonObject state)
        {
            state["self"]["heroes"] = JsonNode.Parse("{\"7\": {\"heroId\": 7, \"defId\": \"commando\", \"level\": 0, \"fusionCounter\": 0}}");
            state["self"]["squads"] = JsonNode.Parse("{\"2\": {\"trainingGroundLevel\": 0}}");
            state["self"]["units"] = JsonNode.Parse("{\"rifleman\": {\"level\": 0}}");
        }
    }
}
