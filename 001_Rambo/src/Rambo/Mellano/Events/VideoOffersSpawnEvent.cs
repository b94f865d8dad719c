/*
 * Video-offers-spawn tracking event that declares no fields of its own.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.VideoOffersSpawn)]
    public class VideoOffersSpawnEvent : TrackEventRequest {
    }
}
