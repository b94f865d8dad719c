/*
 * Session first-start tracking event whose JSON body carries only loading_time, as an integer.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.SessionFirstStart)]
    public class SessionFirstStartEvent : TrackEventRequest {

        [JsonName("loading_time")] public int LoadingTime { get; set; }
    }
}
