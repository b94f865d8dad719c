/*
 * Reports Facebook invites sent. SetIds stores the comma-joined ids and their count, and
 * AddDDnaParams splits them back into a recipients array for the DeltaDNA inviteSent event.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.RequestSent)]
	public class RequestSentEvent : TrackEventRequest
	{
		public void SetIds(string[] ids)
		{
			// Ids a and b give FacebookId a,b and Count 2, while null or empty input gives an
			// empty string and 0.
			if (ids != null && ids.Length != 0)
			{
				FacebookId = string.Join(",", ids);
				Count = ids.Length;
			}
			else
			{
				FacebookId = string.Empty;
				Count = 0;
			}
		}

		[JsonName("facebook_id")]
		public string FacebookId { get; private set; }

		[JsonName("count")]
		public int Count { get; private set; }

		public string UniqueTrackingId { get; set; }

		public override string DDnaEventName()
		{
			return "inviteSent";
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			gameEvent.AddParam("inviteType", "FACEBOOK");
			gameEvent.AddParam("uniqueTracking", UniqueTrackingId);
			// SetIds must run first, because FacebookId stays null until it does.
			gameEvent.AddParam("recipients", FacebookId.Split(','));
			AddAllParameters(gameEvent, new System.Collections.Generic.HashSet<string> {"facebookid", "count"});
		}
	}
}
