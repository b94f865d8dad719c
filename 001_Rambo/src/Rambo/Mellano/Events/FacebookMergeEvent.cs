/*
 * Marks a Facebook merge, and the event carries no fields of its own.
 */
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.FacebookMerge)]
	public class FacebookMergeEvent : TrackEventRequest
	{
	}
}
