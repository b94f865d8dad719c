/*
 * Carries a hero's id, level and rank as a tracking event, which JsonFx writes under the keys
 * hero_id, hero_level and hero_rank.
 */
using JsonFx.Json;

namespace Assets.Scripts.Rambo.Mellano.Events
{
    [global::Rambo.Mellano.TalbenoEventType(global::Rambo.Mellano.MellanoEventType.HeroStatus)]
    internal class HeroStatusEvent : global::Rambo.Mellano.TrackEventRequest
    {
        [JsonName("hero_id")]
        public string HeroId { get; set; }

        [JsonName("hero_level")]
        public int HeroLevel { get; set; }

        [JsonName("hero_rank")]
        public int HeroRank { get; set; }
    }
}
