/*
 * Clan-created event that adds no fields and reuses everything from BaseClanEvent.
 */
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ClanCreated)]
	public class ClanCreatedEvent : BaseClanEvent
	{
	}
}
