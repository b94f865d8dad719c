/*
 * Battle data extended with the recorded action list and the battle duration.
 */
using System.Collections.Generic;

namespace Rambo.Battle.Initialization
{
	public interface IReplayDataProvider : IBattleDataProvider
	{
		List<ActionEntry> ReplayActions
		{
			get;
		}

		int BattleDuration
		{
			get;
		}

	}
}
