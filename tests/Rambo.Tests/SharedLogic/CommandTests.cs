/*
 * Executes commands on a fresh shared-logic context from LogicFixture and checks the state they
 * leave behind. The commands cover building and upgrading map items, training units, war squads,
 * repair after a lost defence, research, chests, refusals and resource limits. Times are in
 * milliseconds and must rise from command to command, since finishing too early is refused.
 */
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class CommandTests
    {
        [Fact]
        public void BuildingAMapItemChargesItsCostAndFinishesByTime()
        {
            var context = LogicFixture.Create();
            // The new item gets id 5 here and also in the training ground tests, whose coordinates
            // are 10,10. So "5" in the paths below is the item id, not a coordinate.
            object result = LogicFixture.Execute(context, 1000, "buyMapItem", "woodGenerator", 5, 5, false);

            // The woodGenerator costs 200 wood, so 1000 becomes 800.
            Assert.Equal(800, LogicFixture.Resource(context, "wood"));
            Assert.Equal("building", Runtime.toString(LogicFixture.Get(context, "map", "items", "5", "state", "stateId")));
            var changes = (Array)Reflect.field(result, "changes");
            Assert.Contains("Set map.items.5", (string)Reflect.field(result, "changesDescription"));
            Assert.True(changes.length > 0);
            // Each executed command is recorded as lastCommandId.
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "options", "lastCommandId")));

            // Finishing at 2 s is refused with a HaxeException; at 121 s, 120 s after the
            // purchase, it is accepted.
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 2000, "finishMapItemBuilding", 5));
            LogicFixture.Execute(context, 121000, "finishMapItemBuilding", 5);

            Assert.Equal("idle", Runtime.toString(LogicFixture.Get(context, "map", "items", "5", "state", "stateId")));
            // Finishing the building grants 20 exp.
            Assert.Equal(20, Runtime.toInt(LogicFixture.Get(context, "self", "player", "exp")));
        }
    

        [Fact]
        public void UpgradingAMapItemRaisesItsLevelWhenTheTimeIsUp()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "buyMapItem", "woodGenerator", 5, 5, false);
            LogicFixture.Execute(context, 121000, "finishMapItemBuilding", 5);

            // The upgrade takes another 300 wood (800 to 500) and is finished 300 s later, at 430
            // s.
            LogicFixture.Execute(context, 130000, "startMapItemUpgrade", 5, false, false);
            Assert.Equal(500, LogicFixture.Resource(context, "wood"));
            Assert.Equal("upgrade", Runtime.toString(LogicFixture.Get(context, "map", "items", "5", "state", "stateId")));

            LogicFixture.Execute(context, 430000, "finishMapItemUpgrade", 5);
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "map", "items", "5", "level")));
            // The upgrade adds 30 exp to the 20 from building, giving 50.
            Assert.Equal(50, Runtime.toInt(LogicFixture.Get(context, "self", "player", "exp")));
        }

        [Fact]
        public void RecruitingUnitsFillsTheTrainingGround()
        {
            var context = LogicFixture.Create();
            // The training ground is bought with the last flag true and leaves iron at 0; it is
            // finished 60 s later.
            LogicFixture.Execute(context, 1000, "buyMapItem", "trainingGround", 10, 10, true);
            Assert.Equal(0, LogicFixture.Resource(context, "iron"));
            LogicFixture.Execute(context, 61000, "finishMapItemBuilding", 5);

            LogicFixture.Execute(context, 62000, "recruitUnits", 5, "rifleman", false, false);

            Assert.Equal("rifleman", Runtime.toString(LogicFixture.Get(context, "self", "squads", "5", "units", "defId")));
            // Recruiting sets the squad's unit type and spends bucks.
            Assert.True(LogicFixture.Resource(context, "bucks") < 1000);
        }

        [Fact]
        public void ATrainingSquadUpdatedTwiceGetsOnlyTheUnitsOfTheTimeThatPassed()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "buyMapItem", "trainingGround", 10, 10, true);
            LogicFixture.Execute(context, 61000, "finishMapItemBuilding", 5);
            // Past the tutorial (which trains recruits at once): ten riflemen of 5 s each train from 62 s to 112 s.
            context.storage._delete(new Array<object>(new object[] { "self", "tutorialStage" }));
            LogicFixture.Execute(context, 62000, "recruitUnits", 5, "rifleman", false, false);

            LogicFixture.Execute(context, 87000, "updateUnits", 5);
            // At 87 s, 25 s have passed, so five riflemen are done.
            Assert.Equal(5, Runtime.toInt(LogicFixture.Get(context, "self", "squads", "5", "units", "count")));
            LogicFixture.Execute(context, 99500, "updateUnits", 5);
            // At 99.5 s, 37.5 s have passed: seven are done, and the half-trained eighth stays
            // among the three still training.
            Assert.Equal(7, Runtime.toInt(LogicFixture.Get(context, "self", "squads", "5", "units", "count")));
            Assert.Equal(3, Runtime.toInt(LogicFixture.Get(context, "self", "squads", "5", "units", "trainingCount")));
        }

        [Fact]
        public void AWarSquadGivenItsOwnUnitsAgainKeepsThem()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "buyMapItem", "trainingGround", 10, 10, true);
            LogicFixture.Execute(context, 61000, "finishMapItemBuilding", 5);
            LogicFixture.Execute(context, 62000, "setClanWarUnits", 0, 5, "rifleman", false);
            int bucks = LogicFixture.Resource(context, "bucks");

            // Repeating the same assignment must neither change the squad's count of 10 nor charge
            // bucks again.
            LogicFixture.Execute(context, 63000, "setClanWarUnits", 0, 5, "rifleman", false);

            Assert.Equal(10, Runtime.toInt(LogicFixture.Get(context, "self", "clanWarSquads", "0", "5", "units", "count")));
            Assert.Equal(bucks, LogicFixture.Resource(context, "bucks"));
        }

        [Fact]
        public void ABuildingLeftAtHalfHealthByTheLastDefenceIsRepairedFromTheNextSession()
        {
            var context = LogicFixture.Create();
            // The server's record of a lost defence: the headquarters (item 1) kept half its health (5000 of 10000).
            var damage = new haxe.lang.DynamicObject();
            Reflect.setField(damage, "1", 5000);
            var battleResult = new haxe.lang.DynamicObject();
            Reflect.setField(battleResult, "damage", damage);
            context.storage._set(new Array<object>(new object[] { "self", "lastBattleResult" }), battleResult);

            // sessionStart turns the stored damage of 5000 into the item's
            // damageState.startPercent and clears lastBattleResult.
            LogicFixture.Execute(context, 1000, "sessionStart", 0);

            Assert.Equal(5000, Runtime.toInt(LogicFixture.Get(context, "map", "items", "1", "damageState", "startPercent")));
            Assert.Null(LogicFixture.Get(context, "self", "lastBattleResult"));
        }

        [Fact]
        public void ResearchStartsForResourcesAndIsSpedUpForReal()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "startUnitUpgrade", "rifleman", false, false);

            // The rifleman research charges bucks, leaving 800, and puts the unit in the upgrade
            // state.
            Assert.Equal(800, LogicFixture.Resource(context, "bucks"));
            Assert.Equal("upgrade", Runtime.toString(LogicFixture.Get(context, "self", "units", "rifleman", "stateId")));

            // Speeding the research up at 61 s finishes it at once for real currency and raises
            // the level to 1.
            LogicFixture.Execute(context, 61000, "speedUpUnitUpgrade", "rifleman");
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "units", "rifleman", "level")));
            Assert.True(LogicFixture.Resource(context, "real") < 50);
        }

        [Fact]
        public void OpeningAChestGivesItsRewardAndUsesItUp()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "buyChest", "wooden");
            // Buying the wooden chest is paid in real, leaving 40.
            Assert.Equal(40, LogicFixture.Resource(context, "real"));

            object result = LogicFixture.Execute(context, 2000, "openChest", "wooden");

            // The open result lists one reward, the chest entry is removed, and one smallBoost is
            // added.
            Assert.Equal(1, ((Array)Reflect.field(result, "result")).length);
            Assert.Null(LogicFixture.Get(context, "self", "chests", "wooden"));
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "heroBoostConsumables", "smallBoost")));
        }

        [Fact]
        public void ACommandShortOfResourcesIsRefusedAndChangesNothing()
        {
            var context = LogicFixture.Create();
            // The whole storage is serialized before and after the command, so any partial write
            // by the refused command would show.
            object before = haxe.Json.stringify(context.storage.data, null, null);

            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 1000, "startUnitUpgrade", "sniper", false, false));

            Assert.Equal(before, haxe.Json.stringify(context.storage.data, null, null));
            Assert.Null(LogicFixture.Get(context, "self", "units", "sniper"));
        }

        [Fact]
        public void ResourceLimitsAreStoredAndRaisedWhenAStorageIsFinished()
        {
            var context = LogicFixture.Create();
            // Wood starts with a limit of 5000, while real has none.
            Assert.Equal(5000, Runtime.toInt(LogicFixture.Get(context, "self", "resourceLimits", "wood")));
            Assert.Null(LogicFixture.Get(context, "self", "resourceLimits", "real"));

            LogicFixture.Execute(context, 1000, "buyMapItem", "woodGenerator", 5, 5, false);
            object result = LogicFixture.Execute(context, 121000, "finishMapItemBuilding", 5);

            // Finishing the woodGenerator raises the wood limit by 500, and the change appears in
            // the change description.
            Assert.Equal(5500, Runtime.toInt(LogicFixture.Get(context, "self", "resourceLimits", "wood")));
            Assert.Contains("Set self.resourceLimits.wood", (string)Reflect.field(result, "changesDescription"));
        }
    }
}
