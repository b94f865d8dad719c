/*
 * Tutorial tracking event that reports a finished stage and substage as the strings stage and
 * substage.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.TutorialStageDone)]
    public class TutorialStageDoneEvent : TrackEventRequest {
        [JsonName("stage")] public string TutorialStage { get; set; }
        [JsonName("substage")] public string TutorialSubStage { get; set; }
    }
}
