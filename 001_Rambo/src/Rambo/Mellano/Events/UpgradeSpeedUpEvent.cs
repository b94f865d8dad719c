/*
 * Upgrade speed-up tracking event with the same building and time fields as the abort event, plus
 * the integer boost_cost taken from SpeedUpCost.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events
{
    [TalbenoEventTypeAttribute(MellanoEventType.UpgradeSpeedUp)]
    public class UpgradeSpeedUpEvent : TrackEventRequest
    {
        [JsonName("building_name")] public string BuildingName { get; set; }
        [JsonName("building_type")] public string MarketType { get; set; }
        [JsonName("upgrade_time")] public int UpgradeTime { get; set; }
        [JsonName("upgrade_time_left")] public int RemainingUpgradeTime { get; set; }
        [JsonName("boost_cost")] public int SpeedUpCost { get; set; }
    }
}
