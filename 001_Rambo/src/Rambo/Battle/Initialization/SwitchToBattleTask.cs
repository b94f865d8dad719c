/*
 * Moves the client from the global map into a battle. Start asks the processing queue to send a
 * switch for the map id, marked PvE when the target cell has an NPC map id, and then waits for
 * that queued task to report back. On success the response's "state" is loaded into the shared
 * logic and services are applied. Rewards and levels for the cell or the battle report are then
 * settled, and Defs and InitState are converted before Complete fires. On failure only Error
 * fires, and Stop detaches from a switch that is still pending and stops it.
 */
using System;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server;
using Rambo.GlobalMap;
using Rambo.Initialization;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using rambo.battle;

namespace Rambo.Battle.Initialization
{
    /// <summary>
    /// A non-null _cellId selects the map-cell branch after the switch; a null cell id sends
    /// everything through _battleReportId instead.
    /// </summary>
    public class SwitchToBattleTask : IBattleDataProvider, ITask<ILoadingTask>, ILoadingTask
    {
        private readonly DataCenter _dataCenter;
        private readonly ISharedLogic _logic;
        private readonly ProcessingQueue _processingQueue;

        private readonly string _mapId;
        private readonly string _cellId;
        private readonly int _battleReportId;

        /// <summary>
        /// Set in Start and cleared only by Stop; it stays set after either callback has fired.
        /// </summary>
        private SendSwitchTask _switch;

        public SwitchToBattleTask(DataCenter dataCenter, ISharedLogic logic, ProcessingQueue processingQueue, string mapId, string cellId, int battleReportId)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _processingQueue = processingQueue;
            _mapId = mapId;
            _cellId = cellId;
            _battleReportId = battleReportId;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight { get { return 10; } }
        public float Progress { get { return -1; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get { return "STB"; } }
        public Defs Defs { get; private set; }
        public InitState InitState { get; private set; }
        public string CellId { get { return _cellId; } }
        public int BattleReportId { get { return _battleReportId; } }

        public void Start()
        {
            // A null cell id means not PvE and reads no map data; otherwise a null or empty
            // npcMapId on the open cell also means not PvE.
            bool pve = _cellId != null && !string.IsNullOrEmpty(_logic.Data.self.globalMap.openCells[_cellId].npcMapId);
            _switch = _processingQueue.SendSwitch(_mapId, pve);
            _switch.Complete += OnSwitchComplete;
            _switch.Error += OnSwitchError;
        }

        public void Stop()
        {
            if (_switch != null)
            {
                _switch.Complete -= OnSwitchComplete;
                _switch.Error -= OnSwitchError;
                _switch.Stop();
                _switch = null;
            }
        }

        private void OnSwitchComplete(IProcessingTask task)
        {
            // Handlers are removed first so the same task cannot invoke this completion again.
            _switch.Complete -= OnSwitchComplete;
            _switch.Error -= OnSwitchError;
            // SwitchToOther takes the state as JSON text, so the parsed response object is
            // serialized again.
            _logic.SwitchToOther(JsonWriter.Serialize(task.Response["state"]));
            GameStateManager.UseServices(task);
            if (_cellId != null)
            {
                var openCell = _dataCenter.GlobalMapModel.GetOpenCell(_cellId);
                // Any missing piece triggers recomputing the reward: no reward, a null or empty
                // resource list, or no reward pack or consumables.
                if (openCell.Reward == null || openCell.Reward.resources == null || openCell.Reward.resources.Count == 0 || openCell.Reward.rewardPack == null || openCell.Reward.consumables == null)
                {
                    _logic.Commands.SetCellBattleReward(_cellId);
                }
                // Mines are tested first, so a mine cell never reaches UpdateCellLevel even when
                // it has a player id.
                if (openCell is MineMapItem) // Обновление уровня шахты при завершении боя
                {
                    _logic.Commands.UpdateMineLevel(_cellId);
                }
                else if (!string.IsNullOrEmpty(openCell.PlayerId)) // Обновление уровня вражеской базы при завершении боя
                {
                    _logic.Commands.UpdateCellLevel(_cellId);
                }
            }
            else if(_logic.Data.self.battleReports.ContainsKey(_battleReportId) && _logic.Data.self.battleReports[_battleReportId].battleReward == null) // Обновление НР при завершении боя
            {
                // Only a report that exists and still has no battleReward gets one; an unknown id
                // falls through with no command.
                _logic.Commands.SetBattleReportBattleReward(_battleReportId);
            }
            // Converted after the commands above so Defs and InitState include whatever those
            // commands changed.
            Defs = _logic.ConvertDefs();
            InitState = _logic.ConvertState();
            if (Complete != null) Complete(this);
        }

        private void OnSwitchError(IProcessingTask task)
        {
            _switch.Complete -= OnSwitchComplete;
            _switch.Error -= OnSwitchError;
            if (Error != null) Error(this);
        }
    }
}
