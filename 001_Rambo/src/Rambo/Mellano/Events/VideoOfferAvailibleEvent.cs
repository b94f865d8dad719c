/*
 * Video-offer-available tracking event carrying the provider, content and placement as strings.
 */
using System.Collections.Generic;
using Rambo.SharedLogic;
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.VideoOfferAvailible)]
    public class VideoOfferAvailibleEvent : TrackEventRequest {
        [JsonName("ad_provider")] public string AdProvider { get; set; }
        [JsonName("content_id")] public string ContentId { get; set; }
        [JsonName("placement_type")] public string PlacementType { get; set; }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams) {
            // AdProvider is added under the DeltaDNA name videoAdProvider before AddAllParameters
            // runs with a name set that holds adprovider.
            gameEvent.AddParam("videoAdProvider", AdProvider);
            AddAllParameters(gameEvent, new HashSet<string> { "adprovider" });
        }
    }
}
