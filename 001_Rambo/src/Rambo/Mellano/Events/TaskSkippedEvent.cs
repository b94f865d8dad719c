/*
 * Task-skipped tracking event with the same four fields and JSON names as the completed-task
 * event: task_name, task_level, resource_name and resource_amt.
 */
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events
{
    [TalbenoEventTypeAttribute(MellanoEventType.TaskSkipped)]
    public class TaskSkippedEvent : TrackEventRequest, ITaskEvent
    {
        [JsonName("task_name")] public string QuestId { get; set; }
        [JsonName("task_level")] public string Difficulty { get; set; }
        [JsonName("resource_name")] public string RewardId { get; set; }
        [JsonName("resource_amt")] public int RewardAmount { get; set; }
    }
}
