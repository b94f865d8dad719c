/*
 * Task-completed tracking event. QuestId is sent as task_name, Difficulty as task_level, and the
 * reward as resource_name plus the integer resource_amt.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events
{
    [TalbenoEventTypeAttribute(MellanoEventType.TaskCompleted)]
    public class TaskCompletedEvent: TrackEventRequest, ITaskEvent
    {
        [JsonName("task_name")] public string QuestId { get; set; }
        [JsonName("task_level")] public string Difficulty { get; set; }
        [JsonName("resource_name")] public string RewardId { get; set; }
        [JsonName("resource_amt")] public int RewardAmount { get; set; }
    }
}
