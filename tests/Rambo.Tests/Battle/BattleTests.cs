/*
 * Tests a battle built from the game's definitions and a recorded base: they fight it through the
 * recorded actions and check the result, the refusal of actions that break the rules, the reward
 * written back into the player's storage, and that a serialized replay fights the same battle.
 * LoadContext gives each test a fresh context from the two JSON files, and Start initialises the
 * definitions before the state is built from them. Fight applies each action at its recorded time,
 * then steps the clock until a result appears. Each test closes its state with done in a finally
 * block, so a failing assertion does not leave a battle open for the next test.
 */
using System;
using System.IO;
using System.Linq;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using rambo.battle;
using Xunit;

namespace Rambo.Tests.Battle
{
    /// <summary>
    /// Battles as the client runs them: the player's state and the definitions go into rambo.Context,
    /// Context.convertDefs/convertState give the battle input, Defs.init and State.init start it, and
    /// the battleEnd command closes it. State is one global instance, so these tests run one at a time.
    /// The base (battle_state.json): headquarters on cells 18..21, a machine gun at 13,14, barracks at
    /// 24,24, the owner's hero 9 on its hero place at 16,12; the deploy zone is the strip y 0..6 along
    /// the map's top edge.
    /// </summary>
    [Collection("BattleState")]
    public class BattleTests
    {
        /// <summary>
        /// Walks up from the test binaries' folder until a folder holds Rambo.sln, then resolves
        /// the path against it; if no ancestor holds it, dir becomes null and reading FullName
        /// throws a NullReferenceException.
        /// </summary>
        private static string RepoFile(string path)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Rambo.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, path);
        }

        /// <summary>
        /// Parses the definitions and this test's base state and initialises a new context whose
        /// message callback ignores every message, so no test sees changes another test made to the
        /// player's storage.
        /// </summary>
        private static rambo.Context LoadContext()
        {
            var defs = haxe.Json.parse(File.ReadAllText(RepoFile("001_Rambo/Assets/Defs/defs.json")));
            var state = haxe.Json.parse(File.ReadAllText(RepoFile("tests/Rambo.Tests/Battle/battle_state.json")));
            var context = new rambo.Context(message => { });
            context.init(state, defs, null);
            return context;
        }

        /// <summary>
        /// Calls Defs.init before State.init, so the state is built from definitions that are
        /// already initialised.
        /// </summary>
        private static State Start(Defs defs, InitState initState)
        {
            defs.init();
            return State.init(defs, initState, null);
        }

        /// <summary>
        /// Plays the recorded actions at their times, then runs the simulation to its end.
        /// </summary>
        private static ProcessResult Fight(State state, haxe.root.Array actions)
        {
            // Update runs before execute for each action, so the action lands at its recorded
            // time; the fields are read by name from the Haxe objects and converted through the
            // Haxe runtime.
            for (int i = 0; i < actions.length; i++)
            {
                var action = actions.__get(i);
                state.update(haxe.lang.Runtime.toInt(haxe.root.Reflect.field(action, "time")));
                state.execute(haxe.lang.Runtime.toString(haxe.root.Reflect.field(action, "name")),
                    haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(action, "posX")),
                    haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(action, "posY")),
                    haxe.root.Reflect.field(action, "arg"));
            }
            // Steps from the current state time in increments of 1000 until a result exists or t
            // reaches 300000; for example, after an action at 2000 it updates at 2000, 3000, 4000
            // and so on. If no result appears by then, Fight returns null.
            for (int t = state.time; state.getResult() == null && t < 300000; t += 1000)
                state.update(t);
            return state.getResult();
        }

        /// <summary>
        /// The actions as the battle screen records them: deploy squad 1 at the top edge, shell the
        /// headquarters two seconds later.
        /// </summary>
        private static ActionEntryStorage Recorded()
        {
            var storage = new ActionEntryStorage();
            // Arg 1 names squad 1. The artillery entry carries -1, the same argument the first
            // test passes to getActionCost and getActionCooldown.
            storage.Add(new ActionEntry { name = "deploy", posX = 20, posY = 3, arg = 1, time = 0 });
            storage.Add(new ActionEntry { name = "artillery", posX = 20, posY = 20, arg = -1, time = 2000 });
            return storage;
        }

        private static haxe.root.Array Actions()
        {
            // Wraps the recorded entries in a Haxe array, the form that Fight and the replay
            // converter take.
            return new haxe.root.Array(Recorded().GetActions());
        }

        [Fact]
        public void SquadWithHeroAndArtilleryTakeTheBase()
        {
            var context = LoadContext();
            var state = Start(context.convertDefs(), context.convertState());
            try
            {
                // The hero's skill (+20% damage) boosts its squad: rifleman level 1 deals 12.
                var squadStats = ((rambo.battle.Squad) state.squads.__get(0)).squadStats;
                Assert.NotNull(squadStats.hero);
                // Integer arithmetic: 1200 * 20 / 100 is 240, so the boosted damage is 1440.
                Assert.Equal(1200 + 1200 * 20 / 100, squadStats.unit.damage);
                // The battle starts with 10 energy and artillery costs 3, so the refused cast
                // below must leave energy at 10.
                Assert.Equal(10, state.getEnergy());
                Assert.Equal(3, state.getActionCost("artillery", -1));
                Assert.False(state.isValidActionPos(45, 20));
                // A landing point outside the allowed area is refused with an exception before any
                // energy is spent, as the next check confirms.
                var refused = Assert.ThrowsAny<Exception>(() => state.execute("artillery", 45, 20, null));
                Assert.Contains("invalid location", refused.Message);
                Assert.Equal(10, state.getEnergy());

                // Plays the recorded deploy at 0 and the artillery at 2000, then runs the battle
                // to its end.
                var result = Fight(state, Actions());

                Assert.True(result.victory);
                // The cast raised the next cost by costInc and started the cooldown.
                Assert.Equal(4, state.getActionCost("artillery", -1));
                // The value is the cast time 2000 plus a cooldown of 5000.
                Assert.Equal(2000 + 5000, state.getActionCooldown("artillery", -1));
                Assert.True(result.damageDealt > 0);
                Assert.Equal(0, haxe.lang.Runtime.toInt(result.damage.@get(10)));
                // The defending hero on its hero place fell.
                Assert.Equal(1, result.defenderHeroLosses.length);
                Assert.Equal("9", result.defenderHeroLosses.__get(0));
                // Squad results are keyed by squad id; 1 is the squad the recorded deploy placed.
                var squad = (SquadResult) result.squads.@get(1);
                Assert.True(squad.deployed);
                // The lower bound of 1 requires that the fight cost squad 1 at least one unit. The
                // upper bound is the squad's starting count of 8, which the reward test also uses.
                Assert.InRange(squad.losses.units, 1, 8);
            }
            finally
            {
                // Closes the battle even when an assertion above fails.
                state.done();
            }
        }

        [Fact]
        public void ActionsAgainstTheRulesAreRefusedAndCostNothing()
        {
            var context = LoadContext();
            var state = Start(context.convertDefs(), context.convertState());
            try
            {
                // Outside every deploy zone, an action the player does not own, an unknown squad.
                Assert.Contains("invalid deploy position", Assert.ThrowsAny<Exception>(() => state.execute("deploy", 20, 20, 1)).Message);
                Assert.Contains("disabled action", Assert.ThrowsAny<Exception>(() => state.execute("smoke", 20, 20, null)).Message);
                Assert.Contains("invalid squad id", Assert.ThrowsAny<Exception>(() => state.execute("deploy", 20, 3, 5)).Message);
                // Cooldown and cost count per argument: 3 for each first cast, 10 energy in all.
                state.execute("artillery", 20, 20, null);
                // Time 1000 is still within the cooldown started by the cast at 0, so repeating
                // the cast with the same null argument is refused.
                state.update(1000);
                Assert.Contains("action in cooldown", Assert.ThrowsAny<Exception>(() => state.execute("artillery", 20, 20, null)).Message);
                // A different argument has its own cooldown, so this cast goes through and costs 3
                // more.
                state.execute("artillery", 20, 20, 1);
                state.execute("artillery", 20, 20, 2);
                // Three casts at 3 each leave 10 − 9 = 1 energy, less than the 3 the fourth cast
                // needs; the refusal leaves the 1 in place.
                Assert.Contains("not enough energy", Assert.ThrowsAny<Exception>(() => state.execute("artillery", 20, 20, 3)).Message);
                Assert.Equal(1, state.getEnergy());
                // The deploy of squad 1 succeeds once; deploying it again is refused.
                state.execute("deploy", 20, 3, 1);
                Assert.Contains("already deployed", Assert.ThrowsAny<Exception>(() => state.execute("deploy", 20, 3, 1)).Message);
            }
            finally
            {
                state.done();
            }
        }

        [Fact]
        public void BattleEndPutsRewardAndLossesIntoThePlayersState()
        {
            var context = LoadContext();
            var recorded = Recorded();
            var state = Start(context.convertDefs(), context.convertState());
            try
            {
                var result = Fight(state, new haxe.root.Array(recorded.GetActions()));
                // Losses are read before BattleEnd so they can be compared with the squad count it
                // writes back.
                var lost = ((SquadResult) result.squads.@get(1)).losses.units;
                // Each command goes to context.execute with 1 and 100000 as its first two
                // arguments, and the call returns the "result" field of the reply.
                var commands = new lanvetor.CommandAPI((name, args) => haxe.root.Reflect.field(context.execute(1, 100000, name, args), "result"));

                // BattleEnd receives the same actions that were fought, together with the time the
                // fight ended.
                var reward = commands.BattleEnd(recorded.GetActions(), state.time);

                Assert.True(reward.rating > 0);
                Assert.Equal(200, reward.resources["bucks"]);
                // The reward of 200 bucks is added to the stored 1000, giving 1200.
                Assert.Equal(1000 + 200, haxe.lang.Runtime.toInt(context.storage._get(new haxe.root.Array(new object[] { "self", "player", "resources", "bucks" }))));
                // The stored count of squad 1 drops from 8 by the units lost in the fight.
                Assert.Equal(8 - lost, haxe.lang.Runtime.toInt(context.storage._get(new haxe.root.Array(new object[] { "self", "squads", "1", "units", "count" }))));
                // Ending the battle clears the current battle and the reward stored on map cell
                // c1.
                Assert.Null(context.storage._get(new haxe.root.Array(new object[] { "self", "currentBattle" })));
                Assert.Null(context.storage._get(new haxe.root.Array(new object[] { "self", "globalMap", "openCells", "c1", "battleReward" })));
            }
            finally
            {
                state.done();
            }
        }

        [Fact]
        public void ReplayReadBackFightsTheSameBattle()
        {
            var context = LoadContext();
            var actions = Actions();
            // Serializes the context and the actions as a replay that lasts 60000; the replay must
            // read back as Success with that same duration.
            var replay = rambo.BattleConverter.convertBattleReplay(context, actions, 60000);

            IReplayDataProvider read;
            Assert.Equal(HaxeSerializedLocalReplay.DeserializeResult.Success, HaxeSerializedLocalReplay.Deserialize(replay, out read));
            Assert.Equal(60000, read.BattleDuration);

            ProcessResult replayed;
            int replayedTime;
            // The replay is fought from its own definitions and start state, with its actions
            // turned back into Haxe action entries.
            var state = Start(read.Defs, read.InitState);
            try
            {
                replayed = Fight(state, new haxe.root.Array(read.ReplayActions
                    .Select(a => rambo.Context.createActionEntry(a.name, a.posX, a.posY, a.arg, a.time)).ToArray()));
                // The end time is kept here because the state variable is reused for the live
                // battle.
                replayedTime = state.time;
            }
            finally
            {
                // The replayed battle is closed before the live battle starts.
                state.done();
            }

            // A fresh live battle from the same context and actions must match the replay in end
            // time, victory, damage dealt and squad 1 losses.
            state = Start(context.convertDefs(), context.convertState());
            try
            {
                var live = Fight(state, actions);
                Assert.Equal(state.time, replayedTime);
                Assert.Equal(live.victory, replayed.victory);
                Assert.Equal(live.damageDealt, replayed.damageDealt);
                Assert.Equal(((SquadResult) live.squads.@get(1)).losses.units, ((SquadResult) replayed.squads.@get(1)).losses.units);
            }
            finally
            {
                // Closes the live battle even when a comparison above fails.
                state.done();
            }
        }
    }
}
