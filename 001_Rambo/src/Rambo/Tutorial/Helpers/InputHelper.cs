/*
 * Runs two input-related tutorial steps. One start action resolves a map cell name, including
 * sentinel names for the last captured or opened cell, and hands it to the extended input module
 * as clickable. One skip condition fires after a scheduled interval. The pending tick is held so
 * that ClearSkipEvents can dispose it if the step ends early.
 */
using System.Collections.Generic;

using Rambo.Input;
using Rambo.SharedLogic;

using Elravan.Common;

using UnityEngine;


namespace Rambo.Tutorial.Helpers
{
	public class InputHelper : BaseHelper
	{
		private readonly ITickScheduler _tickScheduler;
		private ITickEvent _tick;
		private ISharedLogic _logic;

		public InputHelper(DataCenter dataCenter, ITickScheduler tickScheduler, ISharedLogic logic) : base(dataCenter)
		{
			_logic = logic;
			_tickScheduler = tickScheduler;
		}

		[ActionHandler(TutorStartActionType.UnlockObject)]
		protected void UnlockObject(string value, Dictionary<string, string> additionalParams)
		{
			var cellName = value;
			// LastCapturedCell and LastOpenedCell are sentinel values replaced by cell ids read
			// from game data.
			if(value == LastCapturedCell)
			{
				if (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType")) {
					cellName = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
				}
				else
				{
					cellName = _logic.Data.self.tutorialCapturedCellId;
				}
			}
			else if(value == LastOpenedCell)
			{
				cellName = _logic.Data.self.globalMap.lastOpenedCell;
			}

			if(cellName != null) {
				EventSystemManager.ExtendedInputModule.SetClickableObject(cellName);
			}
			else
			{
				Debug.LogError("cant find cell to unlock");
			}

			// Resource effects are shown only when value is null or empty.
			_dataCenter.MapView.ShowResourceEffects(string.IsNullOrEmpty(value));
		}

		[SkipHandler(TutorSkipActionType.Timer)]
		protected void TimerHandler(string value, Dictionary<string, string> additionalParams)
		{
			long timeInterval;
			// An unparsable interval schedules nothing, so this skip never fires.
			if (!long.TryParse(value, out timeInterval))
			{
				return;
			}

			_tick = _tickScheduler.AddIn(timeInterval, TickOnComplete);
		}

		private void TickOnComplete()
		{
			_tick = null;
			FireSkipAction();
		}

		public override void ClearSkipEvents()
		{
			// A null tick means nothing is pending, either because none was scheduled or because
			// it already completed.
			if (_tick == null)
			{
				return;
			}

			_tick.Dispose();
			_tick = null;
		}
	}
}
