/*
 * Battle effect kinds, from touch and deploy marks to Napalm, Freeze, Burn and Shock; None is
 * zero.
 */
namespace Rambo.Battle.Fx
{
	public enum BattleEffectType
	{
		None,
		Touch,
		MapItemExplosion,
		Retreat,
		StartRetreat,
		Deploy,
		DeployMark,
		Flare,
		Artillery,
		Medkit,
		Napalm,
		NapalmExplosion,
		Freeze,
		FreezeStun,
		Enrage,
		Smoke,
		Paratroops,
		Burn,
		Healing,
		Acidify,
		Shock
	}
}
