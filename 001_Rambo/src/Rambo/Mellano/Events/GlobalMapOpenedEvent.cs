/*
 * Marks the global map being opened, and the event carries no fields of its own.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.GlobalMapOpened)]
	public class GlobalMapOpenedEvent : TrackEventRequest
	{
	}
}
