/*
 * Reports a rating action, with its outcome sent as result.
 */
using JsonFx.Json;
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.Rate)]
	public class RatingEvent : TrackEventRequest
	{
		[JsonName("result")]
		public string Result { get; set; }
	}
}
