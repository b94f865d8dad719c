/*
 * Upgrade-abort tracking event. MarketType is written as building_type, and the upgrade's total
 * and remaining times are sent as integers.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events
{
    [TalbenoEventTypeAttribute(MellanoEventType.UpgradeAbort)]
    public class UpgradeAbortEvent : TrackEventRequest
    {
        [JsonName("building_name")] public string BuildingName { get; set; }
        [JsonName("building_type")] public string MarketType { get; set; }
        [JsonName("upgrade_time")] public int UpgradeTime { get; set; }
        [JsonName("upgrade_time_left")] public int RemainingUpgradeTime { get; set; }
    }
}
