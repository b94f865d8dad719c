using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Elravan.Resources;
using Rambo.Battle.View;
using Rambo.Battle.Visualization;
using Rambo.Common.Tasks;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.Initialization;
using UnityEngine;
using rambo.battle;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>
    /// A battle as the battle manager loads and plays it, from the preload data to the end: the
    /// Battle/Initialization tasks build the effect manager, the BattleVisualizer and the BattleTool,
    /// a tap deploys a squad through BattleTool → BattleAction → State.execute, and frames run the
    /// simulation until it ends the battle. The base is the one of the battle tests (battle_state.json).
    /// It runs frames and the battle State, both global: the Engine collection runs alone.
    /// </summary>
    [Collection("Engine")]
    public class BattleVisualizerTests
    {
        private class BattleData : IBattleDataProvider
        {
            public Defs Defs { get; set; }
            public InitState InitState { get; set; }
        }

        /// <summary>
        /// The battle's bundles as the tests have them: no art is shipped, so a unit prefab is made
        /// here the way the game's unit prefabs are put together (view, mesh animator, health bar,
        /// sounds); everything else is the blank placeholder of Resources.
        /// </summary>
        private class UnitPrefabs : Elravan.Resources.BundleProvider
        {
            private readonly HashSet<string> _unitPrefabs;
            private readonly Dictionary<string, GameObject> _made = new Dictionary<string, GameObject>();

            public UnitPrefabs(IEnumerable<string> unitPrefabs) : base(null)
            {
                _unitPrefabs = new HashSet<string>(unitPrefabs);
            }

            public override void Fetch(Bundle bundle, Action<float> progress, Action<bool> done)
            {
                done(true);
            }

            public override T LoadAsset<T>(Bundle bundle, string name)
            {
                if (!_unitPrefabs.Contains(name))
                    return base.LoadAsset<T>(bundle, name);
                GameObject prefab;
                if (!_made.TryGetValue(name, out prefab))
                {
                    prefab = new GameObject(name);
                    // Wired while inactive, as a prefab is loaded: an enabled view plays its idle on the animator.
                    prefab.SetActive(false);
                    var view = prefab.AddComponent<UnitView>();
                    var animator = prefab.AddComponent<MeshAnimator>();
                    Set(animator, "_animations", new List<AnimationItem>());
                    Set(view, "_animator", animator);
                    var bar = new GameObject("health");
                    var healthBar = bar.AddComponent<HealthBar>();
                    Set(healthBar, "_bar", bar.AddComponent<MeshRenderer>());
                    Set(view, "_healthBar", healthBar);
                    var sounds = new AudioMap();
                    Set(sounds, "_audios", new AudioDataEntry[0]);
                    Set(prefab.AddComponent<AudioData>(), "_audioMap", sounds);
                    prefab.SetActive(true);
                    _made[name] = prefab;
                }
                return prefab as T;
            }

            private static void Set(object target, string field, object value)
            {
                for (var type = target.GetType(); type != null; type = type.BaseType)
                {
                    var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                    if (info != null)
                    {
                        info.SetValue(target, value);
                        return;
                    }
                }
                throw new MissingFieldException(target.GetType().Name, field);
            }
        }

        private static string RepoFile(string path)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Rambo.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, path);
        }

        private static void Run(ILoadingTask task)
        {
            bool done = false;
            task.Complete += _ => done = true;
            task.Error += _ => throw new Exception("task failed: " + task.ErrorCode);
            task.Start();
            for (int i = 0; i < 100 && !done; i++)
                EngineLoop.RunFrame();
            Assert.True(done, task.ErrorCode + " did not complete");
            // The loading queue starts the next task on a later frame.
            EngineLoop.RunFrame();
        }

        /// <summary>
        /// Loads the battle through the Battle/Initialization tasks, deploys squad 1 at the top edge
        /// with a tap, runs the given play and releases the battle.
        /// </summary>
        private static void Battle(Action<BattleVisualizer, BattleTool> play)
        {
            var context = new rambo.Context(message => { });
            context.init(haxe.Json.parse(File.ReadAllText(RepoFile("tests/Rambo.Tests/Battle/battle_state.json"))),
                haxe.Json.parse(File.ReadAllText(RepoFile("001_Rambo/Assets/Defs/defs.json"))), null);
            var data = new BattleData { Defs = context.convertDefs(), InitState = context.convertState() };

            var unitPrefabs = new List<string>();
            foreach (var key in new[] { data.Defs.units, data.Defs.heroes })
            {
                var it = key.keys() as haxe.ds._StringMap.StringMapKeyIterator;
                while (it.hasNext())
                    unitPrefabs.Add(((UnitDef) key.get(it.next())).prefab);
            }
            new ResourceStorage(new UnitPrefabs(unitPrefabs));
            new GameObject("Core").AddComponent<GameObjectManager>();
            var frameLength = EngineLoop.FrameLength;
            BattleVisualizer visualizer = null;
            try
            {
                EngineLoop.RunFrame();
                var preload = new ExtractPreloadDataTask(data);
                var units = new LoadUnitPrefabsTask(data, preload);
                var mapItems = new LoadMapItemPrefabsTask(data);
                var effects = new InitBattleEffectManagerTask(preload, units, mapItems);
                var init = new InitBattleTask(data, mapItems, effects);
                foreach (var task in new ILoadingTask[] { preload, units, mapItems, effects, init })
                    Run(task);

                visualizer = init.BattleVisualizer;
                Assert.Same(visualizer, State.instance.eventHandler);
                var tool = visualizer.BattleTool;
                var results = new List<BattleActionClickResult>();
                tool.ActionExecuted += (action, result, squad) => results.Add(result);
                tool.Switch("deploy", "1");
                tool.OnClick(new Vector2(20, 3));
                Assert.Equal(new[] { BattleActionClickResult.Success }, results);

                // One-second frames: the simulation gives up after 240 s of battle.
                EngineLoop.FrameLength = 1f;
                play(visualizer, tool);
            }
            finally
            {
                EngineLoop.FrameLength = frameLength;
                if (visualizer != null)
                    visualizer.Uninit();
                else if (State.instance != null)
                    State.instance.done();
            }
        }

        [Fact]
        public void DeployedSquadPlaysTheBattleToItsEnd()
        {
            Battle((visualizer, tool) =>
            {
                var destroyed = new List<int>();
                int ended = 0;
                visualizer.OnObjectDestroyed += (def, id) => destroyed.Add(id);
                visualizer.BattleEnded += () => ended++;

                for (int i = 0; i < 300 && ended == 0; i++)
                    EngineLoop.RunFrame();

                Assert.Equal(1, ended);
                Assert.True(visualizer.IsBattleEnded);
                Assert.True(tool.LockBattleActions);
                Assert.NotNull(State.instance.getResult());
                Assert.NotEmpty(destroyed);
            });
        }
    }
}
