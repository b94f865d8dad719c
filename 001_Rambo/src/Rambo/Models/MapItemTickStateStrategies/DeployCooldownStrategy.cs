/*
 * Cooldown shown for deployment during a clan war. The remaining time runs to the current war
 * stage's end. The duration passed in is used only to work out elapsed time. Nothing is scheduled
 * and the actions do nothing. Costs are empty resource sets rather than null.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies {

	internal class DeployCooldownStrategy : IDisposable, ITickingStateInfo, ITickingStateStrategy {
		private readonly ISharedLogic _logic;
		private long _duration;

		public DeployCooldownStrategy(long duration, ISharedLogic logic) {
			_duration = duration;
			_logic = logic;
		}

		public void SpeedUp() {
		}

		public void SpeedUpClanMapItem(long time) {
		}

		public void Abort() {
		}

		public bool Ticking {
			get { return true; }
		}

		public StringsEntry SpeedUpEntry {
			get { return null; }
		}

		public StringsEntry AbortEntry {
			get { return null; }
		}

		public ButtonEntry ExtraButtonEntry {
			get { return null; }
		}

		/// <summary>
		/// Returns an empty PlayerResources rather than null, so callers can read resources from it
		/// without a null check.
		/// </summary>
		public PlayerResources GetSpeedUpCost() {
			return PlayerResources.Create();
		}
		
		public PlayerResources GetSpeedUpCostByTime(long speedupTime) {
			return PlayerResources.Create();
		}

		public long GetElapsedTime() {
			return _duration - GetRemainingTime();
		}

		/// <summary>
		/// Tied to the clan war stage. For example, a stage end of 50000 at time 20000 leaves
		/// 30000, and with a duration of 40000 the elapsed time is 10000.
		/// </summary>
		public long GetRemainingTime() {
			return (long)_logic.Clan.war.stageEndTime - _logic.TimeProvider.GetTime();
		}

		public long GetDuration() {
			return _duration;
		}

		public void SetDuration(long duration) {
			_duration = duration;
		}

		public void Dispose() {
			
		}
	}
}
