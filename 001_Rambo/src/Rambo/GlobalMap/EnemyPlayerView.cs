/*
 * View for a cell held by another player that adds a change-enemy action once a cooldown ends.
 * Init schedules a tick at the model's time plus changeEnemyPeriod from the defs. When the tick
 * fires it is disposed, the flag is set and the menu is rebuilt with the extra button. Choosing
 * the action starts the model's change, shows an overlay over the returned task, removes the
 * button, and schedules the next tick if the cell still has a player. Level changes refresh the
 * bubble, and OnDestroy drops the tick and the subscription before the base cleanup.
 */
using System.Collections.Generic;

using Elravan.Common;
using Elravan.Server;
using Elravan.Gui;

using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Models;
using Rambo.Fx;

using lanvetor.rambo.defData;
using UnityEngine.Events;


namespace Rambo.GlobalMap
{
	public class EnemyPlayerView : EnemyView
	{

		private ITickEvent _enemyChangedTick;
		
		private bool _canChangeEnemy;

		public override void Init(GlobalMapItem model, DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
		{
			base.Init(model, dataCenter, guiManager, tickScheduler);
			InitChangeEnemyTimer(true);
			_model.LevelChanged += OnLevelChanged;
		}
		

		/// <summary>
		/// Virtual, so a subclass can supply a different cooldown length.
		/// </summary>
		protected virtual double ChangePeriod
		{
			get
			{
				return _dataCenter.Defs.commonVariables.changeEnemyPeriod;
			}
		}

		private void InitChangeEnemyTimer(bool isPlayer)
		{
			// _model.Time is nullable, so the sum is null when Time is null, and then no tick is
			// scheduled. For example, Time 1000 and period 3600 schedule the tick at 4600.
			var time = _model.Time + ChangePeriod;
			if (time != null)
			{
				// With isPlayer false no timer starts, and the change button stays off.
				if (isPlayer)
				{
					CreateTick((double)time);
				}
			}
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			base.AddMenuButtons(buttons);
			if (_canChangeEnemy)
			{
				buttons.Add(CanvasButtonType.ChangeEnemy, ChangeEnemy);
			}
		}

		protected override string EnemyId
		{
			get
			{
				// Without a player map id this getter throws, so battle and preview fail for such
				// a cell.
				if (_model.PlayerMapId != null)
				{
					return _model.PlayerMapId;
				}
				throw new System.Exception("no id to switch");
			}
		}

		private void ChangeEnemy()
		{
			var presenter = new BatchOverlayPresenter(_guiManager);
			var task = _model.ChangeEnemy();
			presenter.ShowOverlay(task);
			// The button is removed right away, before the change task completes.
			_canChangeEnemy = false;
			InitMenuButtons();
			// The timer is re-armed only while the cell still has a player id, and it is counted
			// from the model's current Time.
			InitChangeEnemyTimer(!string.IsNullOrEmpty(_model.PlayerId));
		}

		private void CreateTick(double time)
		{
			// Any earlier tick is disposed, so at most one tick is pending.
			if (_enemyChangedTick != null)
			{
				_enemyChangedTick.Dispose();
			}
			_enemyChangedTick = _tickScheduler.AddAt(time, OnTimeToChangeEnemy);
		}

		private void OnTimeToChangeEnemy()
		{
			// The fired tick is released before the menu is rebuilt, which clears the reference.
			DisposeTick();
			_canChangeEnemy = true;
			InitMenuButtons();
		}

		private void DisposeTick()
		{
			if (_enemyChangedTick != null)
			{
				_enemyChangedTick.Dispose();
			}
			_enemyChangedTick = null;
		}

		void OnLevelChanged(int? level)
		{
			UpdateBubble();
		}

		public override void OnDestroy()
		{
			DisposeTick();
			if (_model != null)
			{
				_model.LevelChanged -= OnLevelChanged;
			}

			base.OnDestroy();
		}
	}
}
