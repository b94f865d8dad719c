/*
 * Exercises the airport's contract table from the player's side. A test gets an airport either by
 * buying one in the shop or by writing one into the server state before the session starts
 * (ModelsGame.Start with a callback that edits that JSON). ShowContracts opens the table through
 * the airport's menu, and the tests then start, speed up, finish, collect or replace a contract.
 * Time moves only when TimeProvider.Sync jumps the clock, counted in milliseconds, after which
 * RunUntil waits for the models to catch up. Each result is checked in the client's resources and
 * in the commands the server took.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Clans
{
    /// <summary>The airport's contract table, opened from the airport's menu.</summary>
    [Collection("Server")]
    public class ContractsTests
    {
        private readonly ServerFixture _server;

        public ContractsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>The player's base gets an airport whose first slot holds a contract ready to start.</summary>
        private static void GiveAirport(JsonObject state)
        {
            // The seeded contract's numbers are what the tests count on: a cost of 10 product, a
            // duration of 600000 (the jump used to finish it), 100 wood as base reward and 50
            // stone as optional reward.
            GiveEmptyAirport(state);
            state["self"]["airport"]["contractSlots"] = JsonNode.Parse(@"{""0"": {""state"": {""stateId"": ""Ready"", ""startTime"": 0, ""endTime"": 0},
                ""data"": {""contractType"": ""fastest"", ""icon"": ""contract_fastest"", ""levelInfo"": {""cost"": {""product"": 10}, ""duration"": 600000,
                    ""baseReward"": {""resource"": {""type"": ""wood"", ""amount"": 100}}, ""optionalRewards"": [{""resource"": {""type"": ""stone"", ""amount"": 50}}]}}}}");
        }

        /// <summary>The player's base gets an airport with no contracts yet: the session's start fills its slots.</summary>
        private static void GiveEmptyAirport(JsonObject state)
        {
            // The key "2" and itemId 2 name the same map item; level 0 in the "idle" state makes
            // it a finished airport at (10, 10).
            state["map"]["items"]["2"] = new JsonObject
            {
                ["itemId"] = 2, ["defId"] = "airport", ["level"] = 0,
                ["coords"] = new JsonObject { ["x"] = 10, ["y"] = 10 },
                ["state"] = new JsonObject { ["stateId"] = "idle", ["startTime"] = 0, ["endTime"] = 0 }
            };
        }

        /// <summary>Taps the airport, then its menu's contracts button; returns the table's items.</summary>
        private static List<ContractItem> ShowContracts(StartedGame game)
        {
            // Single throws unless the map holds exactly one AirportView.
            ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<AirportView>().Single(), "Contracts");
            // The table's items are read from the screen's _items list; index 0 is the first slot.
            return GuiSteps.Get<List<ContractItem>>(game.GuiManager.TryGet<ScreenContracts>(), "_items");
        }

        [Fact]
        public void AnAirportBoughtInTheShopsSupportTabOpensItsContractTableFromATapAndAContractIsStarted()
        {
            using (var game = new StartedGame(_server))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                // Tab 2 is the shop's support tab, whose only map item for sale is the airport.
                GuiSteps.Tab(market, 2);
                var airport = Assert.Single(GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements").OfType<MarketItemElement>());
                Assert.Equal("airport", airport.DefId);
                int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                GuiSteps.Get<Button>(airport, "_button").onClick.Invoke();
                game.RunFrames(2);
                ViewSteps.PressMenuButton(game, "Accept");
                // The airport costs 300 bucks, taken on the client as soon as the purchase is
                // accepted.
                Assert.Equal(bucks - 300, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.True(game.ServerTook("buyMapItem"));
                // Built a minute later.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 60001);
                game.RunUntil(() => game.DataCenter.MapModel.AirportModel.State.IsIdle());

                var item = ShowContracts(game)[0];
                int product = game.DataCenter.PlayerModel.GetResource("product");
                // Session start has filled the new airport's slots, and the contract in slot 0
                // also costs 10 product.
                item.OnStartClicked();

                Assert.Equal(ContractModel.CONTRACT_PROCESSING, item.Contract.State);
                Assert.Equal(product - 10, game.DataCenter.PlayerModel.GetResource("product"));
                Assert.True(game.ServerTook("startContract"));
            }
        }

        [Fact]
        public void AContractIsStartedAndSpedUpFromTheContractTable()
        {
            // The airport starts without contracts; the session's start fills its slots, which is
            // where the "updateContracts" command checked below comes from.
            using (var game = ModelsGame.Start(_server, GiveEmptyAirport))
            {
                var item = ShowContracts(game)[0];
                int product = game.DataCenter.PlayerModel.GetResource("product");

                item.OnStartClicked();
                Assert.Equal(ContractModel.CONTRACT_PROCESSING, item.Contract.State);
                Assert.Equal(product - 10, game.DataCenter.PlayerModel.GetResource("product"));

                item.OnSpeedUpClicked();
                // The confirmation names the contract by its display name, "Express".
                Assert.StartsWith("Finish the contract Express now for ", GuiSteps.Get<string>(game.GuiManager.TryGet<SimpleDialog>(), "_text"));
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                Assert.Equal(ContractModel.CONTRACT_FINISHED, item.Contract.State);
                // The speed-up is paid in real, which ends below 50.
                Assert.True(game.DataCenter.PlayerModel.GetResource("real") < 50);
                Assert.True(game.ServerTook("finishContract"));
                Assert.Contains("startContract", game.ServerPlayer().Commands);
                Assert.Contains("updateContracts", game.ServerPlayer().Commands);
            }
        }

        [Fact]
        public void AContractFinishesWhenItsTimeIsOutAndItsRewardIsCollected()
        {
            using (var game = ModelsGame.Start(_server, GiveAirport))
            {
                var item = ShowContracts(game)[0];
                item.OnStartClicked();
                // A jump of 600000 equals the contract's duration, so its end time is reached.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 600000);
                game.RunUntil(() => item.Contract.State == ContractModel.CONTRACT_FINISHED);
                int wood = game.DataCenter.PlayerModel.GetResource("wood");
                int stone = game.DataCenter.PlayerModel.GetResource("stone");

                // Collecting credits both rewards the contract lists.
                item.OnCollecRewardClicked();

                // The base reward and the optional one, as the contract holds them.
                Assert.Equal(wood + 100, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.Equal(stone + 50, game.DataCenter.PlayerModel.GetResource("stone"));
                Assert.True(game.ServerTook("collectContractReward"));
                Assert.Contains("finishContract", game.ServerPlayer().Commands);
            }
        }

        [Fact]
        public void ARewardTheStorageCannotHoldIsKeptAsTheAirportsOverhead()
        {
            using (var game = ModelsGame.Start(_server, state =>
            {
                GiveAirport(state);
                // The headquarters hold 5000 wood.
                state["self"]["player"]["resources"]["wood"] = 4960;
            }))
            {
                var item = ShowContracts(game)[0];
                item.OnStartClicked();
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 600000);
                game.RunUntil(() => item.Contract.State == ContractModel.CONTRACT_FINISHED);

                item.OnCollecRewardClicked();

                // The storage is filled to its 5000 limit; the 60 left over are kept as the
                // airport's overhead.
                Assert.Equal(5000, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.Equal(60, ((AirportModel)game.DataCenter.MapModel.AirportModel).GetOverheadResources()["wood"]);
                Assert.True(game.ServerTook("collectContractReward"));
            }
        }

        [Fact]
        public void AContractIsReplacedByANewOne()
        {
            using (var game = ModelsGame.Start(_server, GiveAirport))
            {
                var item = ShowContracts(game)[0];
                // The slot is held before the replacement so that its data can be checked once the
                // new contract arrives.
                var slot = game.Logic.Data.self.airport.contractSlots[0];

                item.OnReplaceClicked();
                // The speed-up of the replacing names the slot.
                item.OnSpeedUpClicked();
                // Slot index 0 is shown to the player as slot 1; finishing the replacement early
                // costs 3 gold.
                Assert.Equal("Finish replacing the contract in contract slot 1 now for 3 gold?", GuiSteps.Get<string>(game.GuiManager.TryGet<SimpleDialog>(), "_text"));
                // Closing the dialog declines the speed-up, so the replacement runs its full
                // delay.
                game.GuiManager.TryGet<SimpleDialog>().OnClose();
                // The replacing delay over, the slot asks for a new contract.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 300000);
                game.RunUntil(() => item.Contract.State == ContractModel.CONTRACT_READY);

                Assert.NotNull(slot.data);
                Assert.True(game.ServerTook("updateContract"));
                Assert.Contains("replaceContract", game.ServerPlayer().Commands);
            }
        }
    }
}
