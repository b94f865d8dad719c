/*
 * Models the clan factory as a resource generator that produces ammo. GetRate adds the perk bonus
 * to the level's ammo rate. GetIsoSpeedUpCost prices a speed-up from the clan factory settings,
 * scaled by the level's multiplier. SpeedUpIsotopes sends the matching server command for the
 * chosen index. A change to the clan's last factory time re-raises the current state so listeners
 * refresh.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models.ClanBase
{
    public class ClanFactoryModel : ResGeneratorModel
    {
		public ClanFactoryModel(MapItem item, ClanFactoryDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) 
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        	// Takes the initial state from the map item.
        	State = item.state;
			
			if (_sharedLogic.Clan != null)
			{
				_sharedLogic.Clan.lastFactoryTimeChanged += OnLastFactoryTimeChanged;
			}
        }

        public override void Dispose()
        {
            base.Dispose();

            if (_sharedLogic.Clan != null)
            {
                _sharedLogic.Clan.lastFactoryTimeChanged -= OnLastFactoryTimeChanged;
            }
        }

        public void SpeedUpIsotopes(int idx)
        {
            _sharedLogic.ServerCommands.SpeedUpFactory(ItemId, idx);
        }

        public Dictionary<string, int> GetRate()
        {
            // The ammo rate is read from the level definition and assumed to contain an "ammo"
            // entry.
            var rate = (Def.levels[Level] as ResGeneratorLevelDef).rate;
            var bonus = _sharedLogic.Queries.GetPerksValue("BuildingProduce", "ammo");
            // The bonus is a fraction of the base rate, truncated toward zero. For example, a rate
            // of 100 with a bonus of 0.25 adds 25, giving 125. The result holds only the ammo
            // entry.
            var extraRate = (int) (rate["ammo"] * bonus);
            var resultRate = new Dictionary<string, int>();
            resultRate.Add("ammo", rate["ammo"] + extraRate);
            return resultRate;
        }

        public PlayerResources GetIsoSpeedUpCost(int speedUpIdx)
        {
            // The tick count is the speed-up count at this index times the factory tick timeout,
            // truncated. For example, 3 × 60 = 180.
            int ticks = (int) (_sharedLogic.Defs.clan.factorySpeedUpCounts[speedUpIdx] * _sharedLogic.Defs.clan.factoryTickTimeout);
            Dictionary<string, int> cost = _sharedLogic.Queries.GetSpeedUpCost(ticks, ticks);
            PlayerResources playerResources = PlayerResources.Create(cost);
            double speedUpCostMultiplier = ((ClanFactoryLevelDef)_sharedLogic.Defs.mapItems[DefId].levels[Level]).speedUpCostMultiplier;
            // Only the "real" resource is scaled, and it is truncated. For example, 50 × 1.5 = 75.
            playerResources.SetResource("real", (int)(playerResources["real"] * speedUpCostMultiplier));
            return playerResources;
        }

        private void OnLastFactoryTimeChanged(double? time)
        {
            // Re-sends the unchanged state so that anything bound to state changes recomputes.
            OnStateChanged(State);
        }
    }
}
