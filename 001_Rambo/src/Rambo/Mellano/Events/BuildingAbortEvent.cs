/*
 * Describes the abandonment of a building in progress as an analytics event: its name, its type,
 * its total build time and the time that was left. It has no DeltaDNA overrides.
 */
using DeltaDNA;
using JsonFx.Json;
using Elravan.SharedLogic;
using Elravan.Utils;
using lanvetor.rambo.gameData;

namespace Rambo.Mellano.Events
{
    [TalbenoEventType(MellanoEventType.BuildingAbort)]
    public class BuildingAbortEvent : TrackEventRequest
    {
        [JsonName("building_name")]
        public string BuildingName { get; set; }
        /// <summary>
        /// Despite its name, this property is serialized as "building_type".
        /// </summary>
        [JsonName("building_type")]
        public string MarketType { get; set; }
        [JsonName("build_time")]
        public int BuildTime { get; set; }
        /// <summary>
        /// Sent as "built_time_left", next to the total BuildTime, so both times go in the same
        /// unit.
        /// </summary>
        [JsonName("built_time_left")]
        public int RemainingBuildTime { get; set; }
    }
}
