/*
 * Builds the battle simulation and its view once assets are loaded. It creates a BattleVisualizer
 * from the map id, map item prefabs and effect manager, then the shared State, then a BattleTool
 * that ties the state and action storage to the visualizer. Afterwards it unloads unused resources
 * and static-batches the obstacle objects, raising Complete from the batcher's callback.
 * LoadMapItemPrefabsTask and InitBattleEffectManagerTask must have completed first, because their
 * outputs are read in Start.
 */
using System;
using Elravan.Common;
using Elravan.Resources;
using Rambo.Initialization;
using UnityEngine;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    public class InitBattleTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly IBattleDataProvider _battleDataProvider;
        private readonly InitBattleEffectManagerTask _initEffectManagerTask;
        private readonly LoadMapItemPrefabsTask _loadMapItemPrefabsTask;

        //-----------LoadingTask-----------
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        
        public int Weight { get { return 10; } }
        public string ErrorMsg { get; private set; }
        public float Progress { get { return -1; } }
        public string LoadingText { get { return null; } }
        public string ErrorCode { get { return "BT"; } }
        //---------------------------------

        public InitBattleTask(IBattleDataProvider battleDataProvider, LoadMapItemPrefabsTask loadMapItemPrefabsTask,
                              InitBattleEffectManagerTask initEffectManagerTask)
        {
            _battleDataProvider = battleDataProvider;
            _initEffectManagerTask = initEffectManagerTask;
            _loadMapItemPrefabsTask = loadMapItemPrefabsTask;
        }

        public ActionEntryStorage ActionStorage { get; private set; }
        public BattleVisualizer BattleVisualizer { get; private set; }
        public BattleTool BattleTool { get; private set; }

        public void Start()
        {
            // The visualizer is built first because State.init takes it as an argument.
            BattleVisualizer = new BattleVisualizer(_battleDataProvider.InitState.mapId,
                                                                   _loadMapItemPrefabsTask.MapItemPrefabs,
                                                                   _initEffectManagerTask.EffectManager);

            // Defs are initialized before State.init receives them.
            _battleDataProvider.Defs.init ();
            State.init (_battleDataProvider.Defs, _battleDataProvider.InitState, BattleVisualizer);

            ActionStorage = new ActionEntryStorage();

            // State.instance is read after State.init, so these steps must keep this order.
            BattleTool = new BattleTool(State.instance, ActionStorage);
            BattleVisualizer.Init(BattleTool);

            // Unused resources are unloaded only after the state, tool and visualizer have been
            // created.
            ResourceStorage.Instance.UnloadUnused();

            // Complete is delayed until static batching of the obstacles parent calls back.
            Rambo.Views.StaticBatcher.Batch(GameObjectManager.Instance.GetParent(GoType.Obstacles), CompleteTask);
        }

        public void Stop()
        {
        }

        private void CompleteTask()
        {
            if (Complete != null)
                Complete(this);
        }
    }
}
