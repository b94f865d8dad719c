/*
 * Hero part-reveal event that adds nothing to HeroEventBase.
 */
using JsonFx.Json;
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroPartReveal)]
	public class HeroPartRevealEvent : HeroEventBase
	{
	}
}
