/*
 * Video-watch-begin tracking event. Like the availability event, its DeltaDNA hook adds AdProvider
 * as videoAdProvider and then calls AddAllParameters with adprovider in the name set.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.VideoOfferWatchBegin)]
    public class VideoOfferWatchBeginEvent : TrackEventRequest {
        /// <summary>
        /// ad_provider, content_id and placement_type are the JSON names used for the Mellano body.
        /// </summary>
        [JsonName("ad_provider")] public string AdProvider { get; set; }
        [JsonName("content_id")] public string ContentId { get; set; }
        [JsonName("placement_type")] public string PlacementType { get; set; }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams) {
            gameEvent.AddParam("videoAdProvider", AdProvider);
            AddAllParameters(gameEvent, new HashSet<string> { "adprovider" });
        }
    }
}
