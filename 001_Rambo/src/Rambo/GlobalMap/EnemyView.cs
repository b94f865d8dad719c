/*
 * Base view for attackable cells. It adds preview and battle buttons that pass the cell id and the
 * subclass's EnemyId to GameStateManager, and it plays an explosion effect once each time it is
 * queued. Subclasses decide which map id counts as the enemy.
 */
using System.Collections.Generic;

using Elravan.Common;
using Elravan.Server;
using Elravan.Gui;
using Elravan.Configuration;

using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Models;
using Rambo.Fx;

using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	public abstract class EnemyView : GlobalMapItemView
	{
		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			buttons.Add(CanvasButtonType.PreviewBase, Preview);
			buttons.Add(CanvasButtonType.StartBattle, StartBattle);
		}
		
		protected abstract string EnemyId
		{
			get;
		}

		private void StartBattle()
		{
			GameStateManager.StartCellBattle(_model.CellId, EnemyId);
		}

		private void Preview()
		{
			GameStateManager.MapCellPreview(_model.CellId, EnemyId);
		}

		public override void PlayEffect(Action<GameObject> completeCallback)
		{
			if (IsQueuedToPlayEffect)
			{
				// The flag is cleared first, so a repeat call without a new queue does nothing and
				// never invokes completeCallback.
				IsQueuedToPlayEffect = false;
				CreateEffect(EffectType.Explosion, completeCallback);
			}
		}
	}
}
