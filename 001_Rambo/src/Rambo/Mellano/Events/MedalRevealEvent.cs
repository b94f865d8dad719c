/*
 * Reports a medal reveal: the medal def id, its count, and FromHero, which is sent under
 * if_hero_max.
 */
using JsonFx.Json;
using Rambo.Utils;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.MedalReveal)]
	public class MedalRevealEvent : TrackEventRequest
	{
		[JsonName("medal_name")]
		public string DefId { get; set; }

		[JsonName("if_hero_max")]
		public bool FromHero { get; set; }

		[JsonName("medal_amt")]
		public int Count { get; set; }
	}
}
