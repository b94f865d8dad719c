/*
 * Mirrors the current player's open global-map cells from shared game data into GlobalMapItem
 * objects and raises events so views can follow creation, replacement and owner changes. The
 * constructor subscribes to DataInited; each data init clears the items, hooks the openCells
 * ItemChanged and lastSpawnTime change notifications, rebuilds every item through SetItem, then
 * sets Initialized and raises GlobalMapInitialized. One tick event is held at a time to send
 * SpawnEnemy once secondsToSpawn seconds have passed since the last spawn time. Most queries and
 * commands are forwarded to the shared logic, while the tribute delay and tribute resource list
 * are computed from owned cells. Uninit drops the subscriptions, items and timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Resources;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.GlobalMap;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class GlobalMapModel
    {
        private readonly ISharedLogic                    _logic;
        private readonly DataCenter                      _dataCenter;
        private readonly GlobalMapItemFactory            _factory;
        /// <summary>
        /// Keyed by the cell id used in the game data's openCells collection; filled and replaced
        /// only through SetItem.
        /// </summary>
        private readonly Dictionary<string, GlobalMapItem> _openCells    = new Dictionary<string, GlobalMapItem>();
        /// <summary>
        /// Pending spawn timer; at most one is held, and it is disposed before any replacement is
        /// scheduled.
        /// </summary>
        private          ITickEvent                        _tickEvent;

        public event Action<GlobalMapItem> MapItemCreated;
        public event Action<string> MapItemDestroyed;
        public event Action GlobalMapInitialized;
        public event Action<string, string> MapItemOwnerChanged;
        public event Action<string, string> MapItemStateChanged;

        public bool Initialized { get; private set; }

        public lanvetor.rambo.vector.Vector Size
        {
            get { return _logic.Defs.globalMap.size;}
        }

        public GlobalMapModel(ISharedLogic logic, DataCenter dataCenter)
        {
            _logic      = logic;
            _dataCenter = dataCenter;
            // The factory is given the same GlobalTicks clock that the spawn timer uses.
            _factory    = new GlobalMapItemFactory(_logic, _dataCenter, _logic.GlobalTicks);
           
            // Only the DataInited subscription happens here; no items exist until the shared logic
            // raises DataInited.
            Init();
        }

        public void Init()
        {
           _logic.DataInited                       += OnInit;
        }

        private void OnInit(GameData gameData)
        {
            // Disposing and clearing first keeps items from earlier data out of the rebuilt
            // dictionary when data is initialised again.
            ClearItems();

            if (gameData.self.globalMap != null)
            {
                gameData.self.globalMap.lastSpawnTimeChanged += GlobalMapOnLastSpawnTimeChanged;
                // Called once with the current value so a spawn timer is scheduled even if
                // lastSpawnTime never changes afterwards.
                GlobalMapOnLastSpawnTimeChanged(gameData.self.globalMap.lastSpawnTime);
                
                // Later adds or replacements in openCells go through the same SetItem path as the
                // initial cells below.
                gameData.self.globalMap.openCells.ItemChanged += SetItem;
                foreach (var keyValuePair in gameData.self.globalMap.openCells)
                {
                    SetItem(keyValuePair.Key, keyValuePair.Value);
                }
            }

            Initialized = true;

            if (GlobalMapInitialized != null)
            {
                GlobalMapInitialized();
            }
        }

        public string[] GetAvailableToOpenCells(string cellId)
        {
            // Ids of the cells that the defs list as openable from the given cell.
            return _logic.Defs.globalMap.cells[cellId].openCells;
        }

        private void GlobalMapOnLastSpawnTimeChanged(double d)
        {
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }

            // Times are in milliseconds, so secondsToSpawn is scaled by 1000; a last spawn at
            // 1,000,000 with secondsToSpawn 60 fires at 1,060,000.
            _tickEvent = _logic.GlobalTicks.AddAt(d + _logic.Defs.spawnSettings.secondsToSpawn * 1000, OnComplete);
        }

        private void OnComplete()
        {
            // The timer is released before the command, and a new one is scheduled only when
            // lastSpawnTime changes again.
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }

            _logic.Commands.SpawnEnemy();
        }

        private void ClearItems()
        {
            foreach (var item in _openCells.Values)
            {
                item.Dispose();
            }

            _openCells.Clear();
        }

        public void Uninit()
        {
            ClearItems();

            if (_logic != null)
            {
                _logic.DataInited -= OnInit;
                // Unsubscribing from openCells is skipped when no data or global map is present.
                if(_logic.Data!=null && _logic.Data.self.globalMap!=null)
                    _logic.Data.self.globalMap.openCells.ItemChanged -= SetItem;
            }
            // Only the created and destroyed event subscribers are dropped here.
            MapItemCreated = null;
            MapItemDestroyed = null;

            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }

            Initialized = false;
        }

        public GlobalMapItem GetOpenCell(string cellId)
        {
            return !_openCells.ContainsKey(cellId) ? null : _openCells[cellId];
        }

        public GlobalMapItem GetOpenCell(int x, int y)
        {
            // Linear scan matching the definition's coordinates; the first match's id is then
            // looked up again in the dictionary.
            var cell = _openCells.Values.FirstOrDefault(c => c.Def.coords.x == x && c.Def.coords.y == y);
            if (cell != null)
            {
                return GetOpenCell(cell.CellId);
            }

            return null;
        }

        public List<GlobalMapItem> GetOpenCells()
        {
            // Returns a new list, so callers can iterate it while cells are added or removed.
            return _openCells.Values.ToList();
        }

        private void SetItem(string id, GlobalMapCell cell)
        {
            // For a replaced cell, subscribers see MapItemDestroyed for the id before
            // MapItemCreated for the new item.
            if (_openCells.ContainsKey(id))
            {
                RemoveItem(id);
            }

            var item = _factory.Create(cell);
            _openCells[id] = item;

            item.PlayerIdChanged += OnCellOwnerChanged;

            if (MapItemCreated != null)
            {
                MapItemCreated(item);
            }
        }

        private void RemoveItem(string id)
        {
            var item = _openCells[id];
            // Detaching here stops owner changes of the replaced item from reaching
            // MapItemOwnerChanged.
            item.PlayerIdChanged -= OnCellOwnerChanged;

            _openCells.Remove(id);

            if (MapItemDestroyed != null)
            {
                MapItemDestroyed(id);
            }
        }

        private void OnCellOwnerChanged(string cellId, string playerId)
        {
            if (MapItemOwnerChanged != null)
            {
                MapItemOwnerChanged(cellId, playerId);
            }
        }

        public string GetCellId(int x, int y)
        {
            // Index keys join the coordinates with "x", so (3, 5) is looked up as "3x5"; unknown
            // coordinates give null.
            var keyStr = x + "x" + y;
            return !_logic.Defs.globalMapCellIndex.ContainsKey(keyStr) ? null : _logic.Defs.globalMapCellIndex[keyStr];
        }

        public string GetMaterialIconForEquipCell(GlobalMapCellDef cellDef)
        {
            // Only equip cells get an icon; for any other cell type, or when no consumable
            // matches, the result is an empty string.
            GlobalMapCellEquipDef equipCell = cellDef as GlobalMapCellEquipDef;

            if (equipCell != null)
            {
                string cellId = GetCellId(cellDef.coords.x,cellDef.coords.y);
                foreach (var boostConsumable in _dataCenter.Defs.heroBoostConsumables.Values)
                {
                    // The first hero boost consumable whose capture-cell restriction names this
                    // cell supplies the icon.
                    if (boostConsumable.restriction != null && boostConsumable.restriction.captureCell != null && boostConsumable.restriction.captureCell.id == cellId)
                    {
                        return boostConsumable.icon;
                    }
                }
            }

            return string.Empty;
        }

        public bool IsCellOpen(string cellId)
        {
            return _openCells.ContainsKey(cellId);
        }

        public bool IsCellLocked(string cellId)
        {
            return _logic.Queries.IsCellLocked(cellId);
        }

        public bool IsCellBuyable(string cellId)
        {
            return _logic.Queries.IsCellBuyable(cellId);
        }

        public bool IsCellOpen(int x, int y)
        {
            var cellId = GetCellId(x, y);
            // A null id means the coordinates have no cell in the index, so the cell counts as
            // closed.
            return cellId != null && IsCellOpen(cellId);
        }

        public SendBatchTask OpenCell(string cellId, bool spendReal)
        {
            return _logic.Commands.OpenGlobalMapCell(cellId, spendReal);
        }

        public void CollectTribute(string resType)
        {
            _logic.Commands.CollectTribute(resType);
        }

        public bool IsStorageFilledForTribute(string resType, int value)
        {
            return _logic.Queries.IsStorageFilledFor(resType, value);
        }

        public int GetResTributeRate(string res)
        {
            return _logic.Queries.GetResTributeRate(res);
        }

        /// <summary>
        /// Milliseconds until both the zone bucks and every mine resource reach minTributeAmount,
        /// based on the owned cells' last tribute times; 0 when all already do.
        /// </summary>
        public long GetTributeDelay()
        {
            long time = _logic.TimeProvider.GetTime();
            long delay = 0;

            int minTributeAmount=_logic.Defs.commonVariables.minTributeAmount;
            
            string playerId = _logic.Data.self.userId;

            
            Dictionary<string, int> targetTributeResDict=new Dictionary<string, int>();
            Dictionary<string, long> remainAmountTributeResDict=new Dictionary<string, long>();

            List<long> zoneTributeTimes=new List<long>();
            
            foreach (var kvp in _openCells.Values)
            {
                // Only cells whose owner is the current user contribute.
                if (kvp.PlayerId != playerId) continue;

                if (kvp.Def is GlobalMapCellZoneDef || kvp.Def is GlobalMapCellStoryDef)
                {
                    // Zone and story cells both feed the bucks tribute and are tracked only by
                    // their last tribute time.
                    zoneTributeTimes.Add(kvp.LastTributeTime);
                }

                GlobalMapCellMineDef mineDef = kvp.Def as GlobalMapCellMineDef;

                if (mineDef != null)
                {
                    // First throws on an empty rate table; only the first resource of each mine is
                    // counted.
                    var matRateKvp = mineDef.rate.First(pair => true);
                    string matType = matRateKvp.Key;
                    if(!targetTributeResDict.ContainsKey(matType))
                        targetTributeResDict.Add(matType, 0);
                    
                    if(!remainAmountTributeResDict.ContainsKey(matType))
                        remainAmountTributeResDict.Add(matType, 0);
                        
                    int rate = mineDef.rate[matType];

                    targetTributeResDict[matType] += rate;
                    // Rate is per hour and time is in milliseconds; rate 10 over 5,400,000 ms adds
                    // 10*5,400,000/3,600,000 = 15, with integer truncation.
                    remainAmountTributeResDict[matType] += rate * (time - kvp.LastTributeTime) / 3600000L;
                }
            }
            
            // Ascending order lets interval i run from the i-th oldest tribute time to the next,
            // with i zones accruing during it.
            zoneTributeTimes.Sort((t1,t2)=>t1.CompareTo(t2));

            // Appending now closes the last interval at the current time.
            zoneTributeTimes.Add(time);
            
            
            int bucksToCollect = 0;
            
            for (int i = 1; i < zoneTributeTimes.Count; i++)
            {
                long prevTime = zoneTributeTimes[i - 1];
                long currentTime = zoneTributeTimes[i];
                
                long hourDiff =  currentTime - prevTime;

                // The rate is queried with the count of zones that have been accruing since this
                // interval began.
                int zoneRate=_logic.Queries.GetZonesTributeRate(i);

                // hourDiff is in milliseconds and is truncated to whole hours before multiplying,
                // so 5,400,000 ms counts as 1 hour.
                int collected = (int) (zoneRate * (hourDiff / 3600000));
                bucksToCollect += collected;
            }


            // Remaining bucks are divided by the rate for all owned zones; minimum 100, collected
            // 40, rate 30 gives 3,600,000*60/30 = 7,200,000 ms, and a surplus gives a negative
            // value that Max turns into 0.
            delay=Math.Max(delay, (long) (3600000f * (minTributeAmount - bucksToCollect) / _logic.Queries.GetZonesTributeRate((zoneTributeTimes.Count - 1))));
            
            
            foreach (var kvp in remainAmountTributeResDict)
            {
                // Per resource, the summed mine rate sets the pace; minimum 100, accrued 15, rate
                // 10 gives 3,600,000*85/10 = 30,600,000 ms.
                delay=Math.Max(delay,3600000 * (minTributeAmount-remainAmountTributeResDict[kvp.Key])/targetTributeResDict[kvp.Key]);
            }

            return delay;
        }

        /// <summary>
        /// Returns "bucks" once if any owned zone cell exists, plus each owned mine's resource,
        /// deduplicated in first-seen order.
        /// </summary>
        public IEnumerable<string> GetTributeResources()
        {
            List<string> res = new List<string>();

            string playerId = _logic.Data.self.userId;
            foreach (var kvp in _openCells)
            {
                if(kvp.Value.PlayerId != playerId)
                    continue;
                
                var zoneDef = kvp.Value.Def as GlobalMapCellZoneDef;

                if (zoneDef != null)
                {
                    if (!res.Contains("bucks"))
                    {
                        res.Add("bucks");
                    }
                }
                else
                {
                    GlobalMapCellMineDef mineDef = kvp.Value.Def as GlobalMapCellMineDef;

                    if (mineDef != null)
                    {
                        // The resource name here comes from the first capacity entry rather than
                        // from rate.
                        var matRateKvp = mineDef.capacity.First( pair => true);
                        if (!res.Contains(matRateKvp.Key))
                        {
                            res.Add(matRateKvp.Key);
                        }
                    }
                }
            }

            return res;
        }

        public string GetFirstPlayerEnemyBaseCellId()
        {
            return _logic.Queries.GetFirstPlayerEnemyBaseCellId();
        }

        public string GetLastCapturedCell(string cellType)
        {
            return _logic.Queries.GetLastCapturedCell(cellType);
        }

        public float GetMineProducePerksValue(string resourceType)
        {
            // The perk total for mine production of the given resource is narrowed to float.
            return (float)_logic.Queries.GetPerksValue("MineProduce", resourceType);
        }
    }
}
