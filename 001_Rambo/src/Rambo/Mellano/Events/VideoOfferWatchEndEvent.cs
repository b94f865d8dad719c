/*
 * Video-watch-end tracking event that also reports ad revenue as a double.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.VideoOfferWatchEnd)]
    public class VideoOfferWatchEndEvent : TrackEventRequest {
        [JsonName("ad_provider")] public string AdProvider { get; set; }
        [JsonName("content_id")] public string ContentId { get; set; }
        [JsonName("placement_type")] public string PlacementType { get; set; }
        [JsonName("revenue")] public double Revenue { get; set; }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams) {
            // DeltaDNA receives revenue multiplied by 100 and truncated to an int, so 0.0125
            // becomes 1 and 1.239 becomes 123. The JSON body keeps the raw double.
            gameEvent.AddParam("revenue", (int)(Revenue * 100));
            gameEvent.AddParam("videoAdProvider", AdProvider);
            AddAllParameters(gameEvent, new HashSet<string>{ "revenue", "adprovider" });
        }
    }
}
