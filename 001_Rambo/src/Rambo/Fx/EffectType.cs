/*
 * Visual effect kinds, with DamageZone as zero.
 */
namespace Rambo.Fx
{
	public enum EffectType
	{

		DamageZone,

		Resource,

		Move,

		Healthbar,

		GrabResource,

		Explosion,

		Arrow,

		GrabResourceGui,

		UpgradeDone,

		BuildingDone,

		Fireworks
	}
}
