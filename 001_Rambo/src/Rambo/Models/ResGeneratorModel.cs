using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// A building that produces resources while idle, at its level's hourly rate, up to its
    /// level's capacity; collecting takes what it has made and starts it over.
    /// </summary>
    public class ResGeneratorModel : MapItemModel<ResGeneratorDef, ResGeneratorLevelDef>
    {
        public ResGeneratorModel(MapItem item, ResGeneratorDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        /// <summary>
        /// What the building holds now: the time since its idle state began at the hourly rate
        /// raised by the production perk, each resource up to its capacity. Nothing while it is
        /// built or upgraded.
        /// </summary>
        public Dictionary<string, int> GetProducedResources()
        {
            var produced = new Dictionary<string, int>();
            if (State.stateId != "idle")
            {
                return produced;
            }

            double elapsed = _sharedLogic.TimeProvider.GetTime() - State.startTime;
            foreach (var kvp in LevelDef.capacity)
            {
                int rate;
                LevelDef.rate.TryGetValue(kvp.Key, out rate);
                double bonus = _sharedLogic.Queries.GetPerksValueFromSelf("BuildingProduce", kvp.Key);
                produced[kvp.Key] = (int)Math.Min(rate * (1 + bonus) * elapsed / 3600000, kvp.Value);
            }
            return produced;
        }

        public void CollectResource()
        {
            _sharedLogic.Commands.CollectResource(ItemId);
        }
    }
}
