/*
 * Defines a read view of a ticking state, with elapsed, remaining and duration times and speed-up
 * costs. A strategy extends that view with SpeedUp, SpeedUpClanMapItem, Abort and disposal.
 */
using System;
using Rambo.Gui.Data;


namespace Rambo.Models
{
	public interface ITickingStateInfo
	{
		bool Ticking { get; }
		StringsEntry SpeedUpEntry { get; }
		StringsEntry AbortEntry { get; }
		ButtonEntry ExtraButtonEntry { get; }
		PlayerResources GetSpeedUpCost();
		/// <summary>
		/// Speed-up cost can be asked for a given time span as well as through GetSpeedUpCost.
		/// </summary>
		PlayerResources GetSpeedUpCostByTime(long speedupTime);
		long GetElapsedTime();
		long GetRemainingTime();
		long GetDuration();
		void SetDuration(long duration);
	}

    public interface ITickingStateStrategy : IDisposable, ITickingStateInfo
	{
		void SpeedUp();
        void SpeedUpClanMapItem(long time);
		void Abort();
	}
}
