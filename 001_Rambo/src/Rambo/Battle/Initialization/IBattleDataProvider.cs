/*
 * Supplies a battle's Defs and InitState from the rambo.battle namespace.
 */
using rambo.battle;

namespace Rambo.Battle.Initialization
{
	public interface IBattleDataProvider
	{
		Defs Defs
		{
			get;
		}

		InitState InitState
		{
			get;
		}

	}
}
