/*
 * Describes the purchase of a building as an analytics event. It records the cost in each
 * resource, including "real_amt", the build time, and the owned and maximum building counts. It
 * declares no DeltaDNA overrides.
 */
using DeltaDNA;
using JsonFx.Json;
using Elravan.SharedLogic;
using Elravan.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Mellano.Events
{
    [TalbenoEventType(MellanoEventType.BuildingPurchase)]
    public class BuildingPurchaseEvent : TrackEventRequest
    {
        [JsonName("building_name")]
        public string BuildingName { get; set; }
        /// <summary>
        /// Serialized as "building_type", like the matching property in the abort and speed-up
        /// events.
        /// </summary>
        [JsonName("building_type")]
        public string MarketType { get; set; }
        /// <summary>
        /// Each cost field has its own key, and a resource that was not spent stays at 0.
        /// </summary>
        [JsonName("product_amt")]
        public int CostProduct { get; set; }
        [JsonName("bucks_amt")]
        public int CostBucks { get; set; }
        [JsonName("wood_amt")]
        public int CostWood { get; set; }
        [JsonName("iron_amt")]
        public int CostIron { get; set; }
        [JsonName("stone_amt")]
        public int CostStone { get; set; }
        [JsonName("real_amt")]
        public int CostReal { get; set; }
        [JsonName("build_time")]
        public int BuildTime { get; set; }
        /// <summary>
        /// Serialized together with MaxBuildingCount, so one event shows how close the player is to
        /// the building cap.
        /// </summary>
        [JsonName("building_amt")]
        public int CurrentBuildingCount { get; set; }
        [JsonName("building_max_amt")]
        public int MaxBuildingCount { get; set; }
    }
}
