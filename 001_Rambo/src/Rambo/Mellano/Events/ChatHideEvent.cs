/*
 * Reports hiding a user's chat, sending both user_id and chat_id.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ChatHide)]
	public class ChatHideEvent : TrackEventRequest
	{
		[JsonName("user_id")]
		public string UserId { get; set; }

		[JsonName("chat_id")]
		public string ChatId { get; set; }
	}
}
