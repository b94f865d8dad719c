/*
 * Tracking event for an explicit share. Its static Send builds the event from ExplicitData,
 * copying the interface as text and the reason, then hands it to MellanoStats.SendEvent.
 */
using JsonFx.Json;
using static Rambo.Social.FacebookOpenGraph;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ExplicitShared)]
	public class ExplicitSharedEvent : TrackEventRequest
	{
		[JsonName("interface")]
		public string UI { get; set; }

		[JsonName("reason_subtype")]
		public string Reason { get; set; }

		public static void Send(ExplicitData data)
		{
			// Null data, or data flagged SkipEvent, sends nothing.
			if (data == null || data.SkipEvent) return;
			var e = MellanoStats.CreateEvent<ExplicitSharedEvent>(false);
			e.UI = data.UI.ToString();
			e.Reason = data.Reason;
			MellanoStats.SendEvent(e);
		}
	}
}
