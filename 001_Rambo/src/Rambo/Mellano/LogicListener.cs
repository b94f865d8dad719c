/*
 * Turns game-logic and global-map events into analytics events sent through MellanoStats, and
 * queues a chest-opening display task when a hero offer arrives while the main screen is open. The
 * constructor subscribes to the logic and map events, and Dispose removes the same subscriptions,
 * so an instance should be disposed once it is no longer needed. Tracking of newly opened cells
 * starts only after DataInited: that handler copies the keys of the cells already open into
 * _openedCells and then subscribes to the open-cell collection, so later changes report only
 * sectors opened after load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Mellano.Events;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using rambo;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Mellano
{
    public class LogicListener : IDisposable
    {
        readonly ISharedLogic _logic;
        readonly DataCenter _dataCenter;
        readonly GuiManager _guiManager;
        /// <summary>
        /// Keys of cells open at data init or already reported; checked so a key seen before does
        /// not send a second SectorOpenEvent.
        /// </summary>
        List<string> _openedCells = new List<string>();

        /// <summary>
        /// Runs the OpenChestTask items queued by OnAddedHero; Start is called after every Add.
        /// </summary>
        readonly TaskQueue<IBattleEndRewardAnimationTask> _queue = new TaskQueue<IBattleEndRewardAnimationTask>();

        public LogicListener(ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;

            _logic.OfferConsumablesAdded += OnMedalsAdded;
            _logic.OfferHeroAdded += OnAddedHero;
            _logic.ChestAdded += OnChestAdded;

            _logic.DataInited += LogicOnDataInited;

            _logic.OpponentChanged += LogicOnOpponentChanged;

            _dataCenter.GlobalMapModel.MapItemOwnerChanged += GlobalMapOnMapItemOwnerChanged;
        }

        void OnMedalsAdded(string packId, List<AddConsumablesResult> results)
        {
           
            // One MedalRevealEvent per result; an empty list sends nothing.
            foreach (var result in results)
            {
                var ev = MellanoStats.CreateEvent<MedalRevealEvent>();
                
                ev.DefId = result.Id;
                ev.FromHero = false;
                ev.Count = result.Count;

                MellanoStats.SendEvent(ev);
            }
        }

        void OnAddedHero(string packId, OpenChestResult result)
        {
            // Without the main screen the hero reward is not shown and no task is queued.
            if (_guiManager.TryGet<ScreenMain>() == null)
            {
                return;
            }

            var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
            task.InitShowPackResult(packId, new[] {result});
            _queue.Add(task);
            _queue.Start();

        }

        void LogicOnOpponentChanged(string sectorId, int i, int i1, int arg3)
        {
            var ev = MellanoStats.CreateEvent<OpponentChangedEvent>();
            
            ev.AttemptNum = arg3;
            // The level arguments are reported one-based, so a stored 0 goes out as 1.
            ev.BaseLevel = i + 1;
            ev.NewBaseLevel = i1 + 1;
            ev.RerollObject = _logic.Defs.globalMap.cells[sectorId].type;

            MellanoStats.SendEvent(ev); 
        }

        void GlobalMapOnMapItemOwnerChanged(string s, string ownerId)
        {
            // Both branches read the open cell and its def by the same key; for a MineMapCell the
            // mine level is used in place of the cell level.
            var cell = _logic.Data.self.globalMap.openCells[s];
            var mineCell = cell as MineMapCell;

            // An owner equal to the local user id counts as an occupation; any other owner,
            // including null, counts as a loss.
            if (ownerId == _logic.Data.self.userId)
            {
                var ev = MellanoStats.CreateEvent<GlobalMapCellOccupiedEvent>();
                if (ev == null)
                {
                    return;
                }

                // takenCount and level are reported plus one, with missing values counting as 0;
                // e.g. takenCount 2 and mineLevel 0 give LossNum 3 and ObjectLevel 1.
                ev.LossNum = (cell.takenCount ?? 0) + 1;
                ev.ObjectLevel = ((mineCell == null ? cell.level : mineCell.mineLevel) ?? 0) + 1;
                ev.ObjectType = _logic.Defs.globalMap.cells[s].type;

                var mine = _logic.Defs.globalMap.cells[s] as GlobalMapCellMineDef;
                
                if (mine != null)
                {
                    // Each rate entry overwrites the previous one, so the event keeps the last
                    // pair the dictionary enumerates; a mine with no rates leaves both fields
                    // unset.
                    foreach (var kvp in mine.rate)
                    {
                        ev.ResourceName = kvp.Key;
                        ev.ResourcePerHour = kvp.Value;
                    }
                }

                var defValue = 0;
                // DefenseValue sums defensePower over every item in the map data at its current
                // level, with missing powers counting as 0; e.g. items with 10 and 5 give 15.
                foreach (var kvp in _logic.Data.map.items)
                {
                    defValue += _logic.Defs.mapItems[kvp.Value.defId].levels[kvp.Value.level].defensePower ?? 0;
                }

                ev.DefenseValue = defValue;
                
                MellanoStats.SendEvent(ev);
            }
            else
            {
                var ev = MellanoStats.CreateEvent<GlobalMapCellLostEvent>();
                if (ev == null)
                {
                    return;
                }

                ev.LossNum = (cell.takenCount ?? 0) + 1;
                ev.ObjectLevel = ((mineCell == null ? cell.level : mineCell.mineLevel) ?? 0) + 1;
                ev.ObjectType = _logic.Defs.globalMap.cells[s].type;

                var mine = _logic.Defs.globalMap.cells[s] as GlobalMapCellMineDef;
                
                if (mine != null)
                {
                    foreach (var kvp in mine.rate)
                    {
                        ev.ResourceName = kvp.Key;
                        ev.ResourcePerHour = kvp.Value;
                    }
                }

                MellanoStats.SendEvent(ev);
            }
        }
        
        void LogicOnDataInited(GameData gameData)
        {
            // The snapshot is taken before subscribing, so cells already open at load are not
            // reported as new.
            _openedCells = _logic.Data.self.globalMap.openCells.Keys.ToList();
            _logic.Data.self.globalMap.openCells.ItemChanged += OpenCellsOnItemChanged;
        }

        void OpenCellsOnItemChanged(string s, GlobalMapCell globalMapCell)
        {
            // A null cell is ignored, and a key already in the list sends nothing.
            if (globalMapCell != null && !_openedCells.Contains(s))
            {
                _openedCells.Add(s);
                var ev = MellanoStats.CreateEvent<SectorOpenEvent>();
                ev.SectorAmt = _logic.Data.self.globalMap.openCells.Count;
                ev.SectorId = s;
                // SectorOpenCost is set only when the def has a cost map containing the "bucks"
                // key; otherwise the field is left unset.
                if (_logic.Defs.globalMap.cells[s].cost != null &&
                    _logic.Defs.globalMap.cells[s].cost.ContainsKey("bucks"))
                {
                    ev.SectorOpenCost = _logic.Defs.globalMap.cells[s].cost["bucks"];
                }

                MellanoStats.SendEvent(ev);
            }
        }

        void OnChestAdded(string chestId, int count, ChestAddReason reason)
        {
            // Tutorial chests produce no events.
            if (reason == ChestAddReason.Tutorial)
            {
                return;
            }

            // One ChestGainedEvent per chest; a count of 0 or less sends nothing.
            for (int i = 0; i < count; i++)
            {
                var ev = MellanoStats.CreateEvent<ChestGainedEvent>();
                ev.ChestId = chestId;
                ev.Reason = reason.ToString();

                MellanoStats.SendEvent(ev);
            }
        }



        public void Dispose()
        {
            _logic.OfferConsumablesAdded -= OnMedalsAdded;
            _logic.OfferHeroAdded -= OnAddedHero; 
            _logic.ChestAdded -= OnChestAdded;
            _logic.DataInited -= LogicOnDataInited;
            _logic.OpponentChanged -= LogicOnOpponentChanged;
            _dataCenter.GlobalMapModel.MapItemOwnerChanged -= GlobalMapOnMapItemOwnerChanged;
            // The open-cell handler is attached in LogicOnDataInited, so it is detached only when
            // data exists.
            if (_logic.Data != null)
            {
                _logic.Data.self.globalMap.openCells.ItemChanged -= OpenCellsOnItemChanged;
            }
        }
    }
}
