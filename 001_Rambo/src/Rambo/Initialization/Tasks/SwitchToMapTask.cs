using System;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server;
using Rambo.Gui;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Initialization.Tasks
{
    /// <summary>
    /// Loading step that moves the location to another map: the map model and views are rebuilt
    /// for it, then filled either from the server's state of that map (a room switch; "-1" is the
    /// player's own primary map) or from a clan's data for a carrier. Completes once the
    /// location's prefab has loaded.
    /// </summary>
    public class SwitchToMapTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly DataCenter _dataCenter;
        private readonly ISharedLogic _logic;
        private readonly GuiManager _guiManager;
        private readonly ProcessingQueue _processingQueue;

        private readonly string _mapId;
        private readonly string _cellId;
        private readonly ClanDataBase _clanData;
        private readonly string _location;
        private readonly bool _isClanMap;
        private readonly bool _createPreviews;
        private readonly bool _showDamage;

        private SendSwitchTask _switch;
        private bool _waitingForLevel;

        public SwitchToMapTask(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, ProcessingQueue processingQueue,
            string mapId, string cellId, int? battleReportId = null, bool createPreviews = false, bool showDamage = true)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _guiManager = guiManager;
            _processingQueue = processingQueue;
            _mapId = mapId;
            _cellId = cellId;
            _createPreviews = createPreviews;
            _showDamage = showDamage;
        }

        /// <summary>
        /// A carrier: isClanMap when it is not our own clan's, isPlayerBaseMe when it is ours or the
        /// war enemy's (any other carrier is only previewed).
        /// </summary>
        public SwitchToMapTask(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, ProcessingQueue processingQueue,
            ClanDataBase clanData, string location, bool isClanMap, bool isPlayerBaseMe)
            : this(dataCenter, logic, guiManager, processingQueue, null, null, null, !isPlayerBaseMe, true)
        {
            _clanData = clanData;
            _location = location;
            _isClanMap = isClanMap;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight { get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get { return "STM"; } }

        public void Start()
        {
            RebuildMap(_clanData != null ? _location : null);
            _waitingForLevel = true;
            _dataCenter.LocationView.LevelLoadDone += OnLevelLoadDone;

            if (_clanData != null)
            {
                if (_isClanMap)
                {
                    _dataCenter.HeroesModel.InitClan(_clanData);
                }
                _dataCenter.MapModel.InitClanMap(_clanData);
                CompleteIfLoaded();
                return;
            }

            // A world map cell held by an NPC is switched to by its NPC id.
            var mapId = _mapId == "-1" ? _logic.Data.self.primaryMap.ToString() : _mapId;
            var pve = _cellId != null && !string.IsNullOrEmpty(_logic.Data.self.globalMap.openCells[_cellId].npcMapId);
            _switch = _processingQueue.SendSwitch(mapId, pve);
            _switch.Complete += OnSwitchComplete;
            _switch.Error += OnSwitchError;
        }

        public void Stop()
        {
            _waitingForLevel = false;
            _dataCenter.LocationView.LevelLoadDone -= OnLevelLoadDone;
            if (_switch != null)
            {
                _switch.Complete -= OnSwitchComplete;
                _switch.Error -= OnSwitchError;
                _switch.Stop();
                _switch = null;
            }
        }

        /// <summary>
        /// The map model and its views drop the map they showed and listen again, so the new map's
        /// items and location are built as its data arrives.
        /// </summary>
        private void RebuildMap(string locationId)
        {
            _dataCenter.MapView.Dispose();
            _dataCenter.LocationView.Dispose();
            _dataCenter.MapModel.Dispose();

            _dataCenter.MapModel.Init(locationId);
            _dataCenter.LocationView.Init(_dataCenter, _guiManager);
            _dataCenter.MapView.Init(_createPreviews, _showDamage);
        }

        private void OnSwitchComplete(IProcessingTask task)
        {
            _switch.Complete -= OnSwitchComplete;
            _switch.Error -= OnSwitchError;
            _switch = null;

            // The player's own map brings back their own state, which also resumes the map ticks
            // that the switch paused.
            var state = JsonWriter.Serialize(task.Response["state"]);
            if (_mapId == "-1" || _mapId == _logic.Data.self.primaryMap.ToString())
            {
                _logic.SwitchToSelf(state);
            }
            else
            {
                _logic.SwitchToOther(state);
            }
            GameStateManager.UseServices(task);

            CompleteIfLoaded();
        }

        private void OnSwitchError(IProcessingTask task)
        {
            _switch.Complete -= OnSwitchComplete;
            _switch.Error -= OnSwitchError;
            _switch = null;
            _waitingForLevel = false;
            _dataCenter.LocationView.LevelLoadDone -= OnLevelLoadDone;

            ErrorMsg = "Switch to map " + _mapId + " failed";
            if (Error != null)
            {
                Error(this);
            }
        }

        private void CompleteIfLoaded()
        {
            if (_dataCenter.LocationView.Loaded)
            {
                OnLevelLoadDone();
            }
        }

        private void OnLevelLoadDone()
        {
            // The location may load before the switch has answered; only a loaded location of the
            // new map counts.
            if (_switch != null || !_waitingForLevel)
            {
                return;
            }

            _waitingForLevel = false;
            _dataCenter.LocationView.LevelLoadDone -= OnLevelLoadDone;
            if (Complete != null)
            {
                Complete(this);
            }
        }
    }
}
