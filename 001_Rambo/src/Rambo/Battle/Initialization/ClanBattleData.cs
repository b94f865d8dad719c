/*
 * Plain mutable values for a clan battle, plus a data provider carrying battle definitions and
 * initial state.
 */
namespace Rambo.Battle.Initialization
{
	public class ClanBattleData
	{
		public int WarDamage { get; set; }
		public int Points { get; set; }
		public float Multiplier { get; set; }
		public float CarrierHqHealth { get; set; }
	}

	class ClanBattleDataProvider : IBattleDataProvider
	{
		/// <summary>
		/// Both are set only in the constructor, and the private setters keep callers from
		/// replacing them.
		/// </summary>
		public rambo.battle.Defs Defs { get; private set; }
		public rambo.battle.InitState InitState { get; private set; }	

		public ClanBattleDataProvider(rambo.battle.Defs defs, rambo.battle.InitState initState)
		{
			Defs = defs;
			InitState = initState;
		}
	}
}
