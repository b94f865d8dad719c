/*
 * Describes a paid speed-up of a building as an analytics event. It records the building, its
 * total build time, the time left and the cost of the boost. It declares no DeltaDNA overrides.
 */
using DeltaDNA;
using JsonFx.Json;
using Elravan.SharedLogic;
using Elravan.Utils;
using lanvetor.rambo.gameData;

namespace Rambo.Mellano.Events
{
    [TalbenoEventType(MellanoEventType.BuildingSpeedUp)]
    public class BuildingSpeedUpEvent : TrackEventRequest
    {
        [JsonName("building_name")]
        public string BuildingName { get; set; }
        [JsonName("building_type")]
        public string MarketType { get; set; }
        [JsonName("build_time")]
        public int BuildTime { get; set; }
        /// <summary>
        /// Sent as "built_time_left", using the same key as the abort event.
        /// </summary>
        [JsonName("built_time_left")]
        public int RemainingBuildTime { get; set; }
        /// <summary>
        /// Carries only the amount under "boost_cost"; the currency spent is not recorded.
        /// </summary>
        [JsonName("boost_cost")]
        public int SpeedUpCost { get; set; }
    }
}
