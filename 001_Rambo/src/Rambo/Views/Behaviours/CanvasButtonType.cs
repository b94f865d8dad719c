/*
 * Button kinds on a canvas, from info and upgrade through collect, battle, clan and contract
 * actions. Values are implicit from 0 in source order, so inserting an entry renumbers every entry
 * after it.
 */
namespace Rambo.Views.Behaviours
{
	public enum CanvasButtonType
	{
		Info, 
		Upgrade, 
		CollectBucks,
		BuyUnits,
		Abort,
		SpeedUp,
		Accept,
		Cancel,
		StartBattle,
		PreviewBase,
		GoHome ,
		ChangeEnemy,
		CollectWood,
		CollectIron,
		CollectStone,
		Clear,
		Research,
		Repair,
		BoostHero,
		ChangeHero,
		BlackMarket,
		Clan,
		SpeedUpByTime1,
		SpeedUpByTime2,
		SpeedUpByTime3,
		CollectProduct,
		Contracts
	}
}
