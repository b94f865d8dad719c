/*
 * What a shot hits, passed to IAttackVisualizer.VisualizeShot: ground, building or unit.
 */
namespace Rambo.Battle
{
	public enum BattleEffectDamageType
	{
		Ground,
		Building,
		Unit
	}
}
