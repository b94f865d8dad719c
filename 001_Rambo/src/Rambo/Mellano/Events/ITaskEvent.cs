/*
 * Task event data whose JsonFx JsonName attributes fix each JSON key apart from the property name,
 * for example QuestId maps to task_name.
 */
using JsonFx.Json;


namespace Rambo.Mellano.Events
{
    public interface ITaskEvent
    {
        [JsonName("task_name")]
        string QuestId { get; set; }

        [JsonName("task_level")]
        string Difficulty { get; set; }

        [JsonName("resource_name")]
        string RewardId { get; set; }

        [JsonName("resource_amt")]
        int RewardAmount { get; set; }
    }
}
