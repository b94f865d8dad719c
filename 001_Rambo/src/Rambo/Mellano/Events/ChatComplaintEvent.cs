/*
 * Reports a chat complaint about a user, keyed by user_id.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ChatComplaint)]
	public class ChatComplaintEvent : TrackEventRequest
	{
		[JsonName("user_id")]
		public string UserId { get; set; }
	}
}
