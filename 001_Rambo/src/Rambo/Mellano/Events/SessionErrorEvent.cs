/*
 * Reports a session error with its code, last window and message. AddDDnaParams passes only the
 * code, the message and ClientVersion to DeltaDNA, so LastWindow is not among those params.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SessionError)]
	public class SessionErrorEvent : TrackEventRequest
	{
		[JsonName("error_code")]
		public string ErrorCode { get; set; }

		[JsonName("last_window")]
		public string LastWindow { get; set; }

		[JsonName("error_message")]
		public string ErrorMessage { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			gameEvent.AddParam("errorCode", ErrorCode);
			gameEvent.AddParam("errorMessage", ErrorMessage);
			gameEvent.AddParam("clientVersion", ClientVersion);
		}
	}
}
