/*
 * Tracking event for an explicit prompt being shown. Send copies the UI, as text, and the Reason
 * from ExplicitData and passes the event to MellanoStats.SendEvent.
 */
using JsonFx.Json;
using static Rambo.Social.FacebookOpenGraph;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ExplicitShown)]
	public class ExplicitShownEvent : TrackEventRequest
	{
		[JsonName("interface")]
		public string UI { get; set; }  

		[JsonName("reason_subtype")]
		public string Reason { get; set; }

		public static void Send(ExplicitData data)
		{
			// Returns without sending when data is null or SkipEvent is set.
			if (data == null || data.SkipEvent) return;
			var e = MellanoStats.CreateEvent<ExplicitShownEvent>(false);
			e.UI = data.UI.ToString();
			e.Reason = data.Reason;
			MellanoStats.SendEvent(e);
		}
	}
}
