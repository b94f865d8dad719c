/*
 * Animations an object can play. None is declared last, so Idle, not None, is the zero default.
 */
namespace Rambo.Battle.Visualization
{
	public enum AnimationType
	{

		Idle,

		Walk,

		Fire,

		FirePrepare,

		FireLeft,

		FireRight,

		FireBack,

		Death,

		Arrival,

		Work,

		AfterBurstIdle,

		Stop,

		Departure,

		Open,

		Close,

		Start,

		FunIdle,

		Leaving,

		Healing,

		None
	}
}
