/*
 * Reports a received Facebook invite as the DeltaDNA inviteReceived event, always marked as
 * accepted. The inviter ids are joined by SetInviterIds.
 */
using DeltaDNA;
using JsonFx.Json;
using Elravan.SharedLogic;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.RequestTaken)]
	public class RequestTakenEvent : TrackEventRequest
	{
		public void SetInviterIds(string[] ids)
		{
			// Several inviters are joined with commas, so x and y give x,y, while null or empty
			// input gives an empty string.
			if (ids != null && ids.Length != 0)
			{
				SentAppUserId = string.Join(",", ids);
			}
			else
			{
				SentAppUserId = string.Empty;
			}
		}

		[JsonName("sent_app_user_id")]
		public string SentAppUserId { get; private set; }

		[JsonName("taken_app_user_id")]
		public string TakenAppUserId { get; set; }

		public override string DDnaEventName()
		{
			return "inviteReceived";
		}
		
		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			gameEvent.AddParam("inviteType", "FACEBOOK");
			gameEvent.AddParam("isInviteAccepted", true);
			gameEvent.AddParam("senderID", SentAppUserId);
			// The id of the user who took the invite also serves as the uniqueTracking value.
			gameEvent.AddParam("uniqueTracking", TakenAppUserId);
			AddAllParameters(gameEvent,
				new System.Collections.Generic.HashSet<string> {"takenappuserid", "sentappuserid"});
		}
	}
}
