/*
 * Immutable bundle of the prefab components resolved for one projectile type: the flying
 * projectile, its particle system and three impact effects. Any of the five may be null, and the
 * manager picks the impact effect that matches the damage type.
 */
using Rambo.Battle.Fx;
using UnityEngine;

namespace Rambo.Battle
{
	public class BattleProjectile
	{
		public BattleProjectile(ProjectileBase projectile, ProjectileParticleSystem particles,
            BattleEffect groundCollision, BattleEffect unitCollision, BattleEffect buildingCollision)
        {
            Projectile = projectile;
			ProjectileParticles = particles;
            GroundCollision = groundCollision;
            UnitCollision = unitCollision;
            BuildingCollision = buildingCollision;
        }

		public ProjectileBase Projectile { get; private set; }
		public ProjectileParticleSystem ProjectileParticles { get; private set; }
		public BattleEffect GroundCollision { get; private set; }
		public BattleEffect UnitCollision { get; private set; }
		public BattleEffect BuildingCollision { get; private set; }
	}
}
