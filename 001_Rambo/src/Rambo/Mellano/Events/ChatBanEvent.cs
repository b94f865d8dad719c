/*
 * Reports a chat ban on a user together with its Duration.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ChatBan)]
	public class ChatBanEvent : TrackEventRequest
	{
		[JsonName("user_id")]
		public string UserId { get; set; }

		[JsonName("duration")]
		public int Duration { get; set; }
	}
}
