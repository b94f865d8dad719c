/*
 * Draws an attacker's shots. Init supplies the BattleEffectManager, and the two VisualizeShot
 * overloads aim at a GameObject or a world point, each with a hit delay and damage type. EffectPos
 * and ProjectileType describe where and what it fires.
 */
using UnityEngine;

namespace Rambo.Battle
{
	public interface IAttackVisualizer
	{
		Vector3 EffectPos
		{
			get;
		}

		BattleProjectileType ProjectileType
		{
			get;
		}

		void Init(BattleEffectManager effectManager);

		void VisualizeShot(GameObject target, int hitDelay, BattleEffectDamageType damageType);

		void VisualizeShot(Vector3 targetPoint, int hitDelay, BattleEffectDamageType damageType);
	}
}
