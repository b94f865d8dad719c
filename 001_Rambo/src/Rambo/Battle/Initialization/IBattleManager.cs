/*
 * Battle lifecycle: events for start, end, error and cancel, plus Uninit.
 */
using System;

namespace Rambo.Battle.Initialization
{
	public interface IBattleManager
	{
		void Uninit();

		event Action End;

		event Action Error;

		event Action BattleStarted;

		event Action BattleCanceled;
	}
}
