/*
 * Raises UpdateBoostStatus whenever the player's hero boost consumables, the heroes model or this
 * building's level changes, so listeners can re-evaluate boost state. The constructor subscribes
 * to those sources, and Dispose unsubscribes from them.
 */
using System.Collections.Generic;
using Rambo.Gui;
using Rambo.SharedLogic;
using Elravan.Common;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;

namespace Rambo.Models
{
	public class MercenaryCenterModel : MapItemModel<MercenaryCenterDef, MercenaryCenterLevelDef>
	{
		public event Action UpdateBoostStatus;

		public MercenaryCenterModel(MapItem item, MercenaryCenterDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			_sharedLogic.Data.self.heroBoostConsumablesChanged += OnHeroBoostConsumablesChanged;
			// The consumables collection may be null here; when it is replaced later,
			// OnHeroBoostConsumablesChanged subscribes to the new one.
			if (_sharedLogic.Data.self.heroBoostConsumables != null)
			{
				_sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
			}
			_dataCenter.HeroesModel.OnHeroesChanged += OnHeroesChanged;
		}

		public override void Dispose()
		{
			_sharedLogic.Data.self.heroBoostConsumablesChanged -= OnHeroBoostConsumablesChanged;
			if (_sharedLogic.Data.self.heroBoostConsumables != null)
			{
				_sharedLogic.Data.self.heroBoostConsumables.ItemChanged -= OnHeroBoostConsumableChanged;
			}
			_dataCenter.HeroesModel.OnHeroesChanged -= OnHeroesChanged;
			// Unsubscribes first, then lets the base class finish its own teardown.
			base.Dispose();
		}

		private void OnHeroesChanged()
		{
			CheckBoostStatusChanged();
		}

		private void OnHeroBoostConsumableChanged(string key, int? value)
		{
			CheckBoostStatusChanged();
		}

		private void OnHeroBoostConsumablesChanged(Dictionary<string, int> consumables)
		{
			// Subscribes via the collection now held in shared data rather than the argument, so
			// per-key changes in the replacement collection are also reported.
			_sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
			CheckBoostStatusChanged();
		}

		protected override void OnLevelChanged(int level)
		{
			base.OnLevelChanged(level);
			CheckBoostStatusChanged();
		}

		private void CheckBoostStatusChanged()
		{
			if (UpdateBoostStatus != null) 
			{
				UpdateBoostStatus();
			}
		}
	}
}
