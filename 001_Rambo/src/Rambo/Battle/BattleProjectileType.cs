/*
 * Projectile kinds reported by IAttackVisualizer.ProjectileType, running from bullets and rockets
 * to zones; None is zero.
 */
namespace Rambo.Battle
{
	public enum BattleProjectileType
	{
		None,
		SimpleBullet,
		SimpleRocket,
		ArtilleryRocket,
		CannonBullet,
		HeroRocket,
		Shotgun,
		BazookaRocket,
		MortarProjectile,
		Missile,
		Lightning,
		Molotov,
		Arrow,
		Grenade,
		IceInstallation,
		HealZone,
		Neuroparalize
	}
}
