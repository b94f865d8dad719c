/*
 * Video-watch-cancel tracking event that sends ad_provider, content_id and placement_type. Unlike
 * the begin and end events, it has no DeltaDNA override of its own.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.VideoOfferWatchCancel)]
    public class VideoOfferWatchCancelEvent : TrackEventRequest {
        [JsonName("ad_provider")] public string AdProvider { get; set; }
        [JsonName("content_id")] public string ContentId { get; set; }
        [JsonName("placement_type")] public string PlacementType { get; set; }
    }
}
