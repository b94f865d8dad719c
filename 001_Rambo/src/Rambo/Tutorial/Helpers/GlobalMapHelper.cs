/*
 * Tutorial step handlers for the global map: start-action handlers highlight cells or point arrows
 * at them, and skip handlers subscribe to a tap on a chosen cell and call FireSkipAction when that
 * tap arrives. Three handlers resolve their value the same way: LastCapturedCell or LastOpenedCell
 * is replaced by an id from the map model or player data, and any other value is used directly as
 * the cell id. Pending waits are kept in _globalView and _awaitingGlobalMapCellTap. Each click
 * handler unsubscribes itself once it fires, and ClearSkipEvents drops whichever subscription is
 * still held.
 */
using System.Collections.Generic;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Input;
using Rambo.SharedLogic;
using UnityEngine;
using Elravan.SharedLogic;

namespace Rambo.Tutorial.Helpers
{
	public class GlobalMapHelper : BaseHelper
	{
		private ISharedLogic _logic;
		/// <summary>
		/// Map item whose Clicked event a skip handler is currently subscribed to; null when no
		/// item tap is awaited.
		/// </summary>
		private GlobalMapItemView _globalView;
		/// <summary>
		/// Cell id a GlobalMapCellTap skip is waiting for; non-null means GlobalMapViewOnCellClick
		/// is subscribed to OnCellClick.
		/// </summary>
		protected string _awaitingGlobalMapCellTap;

		public GlobalMapHelper(DataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
		{
			_logic = logic;
		}

		[ActionHandler(TutorStartActionType.HiglightGlobalObjectOn)]
		protected void HiglightGlobalObjectOn(string value, Dictionary<string, string> additionalParams)
		{
			string cellId = value;
			// A lastCapturedSellType parameter picks the last captured cell of that type from the
			// model; without it, the player's tutorialCapturedCellId is used. A null result logs
			// an error and returns before the view is touched.
			if (value == LastCapturedCell)
			{
				if (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType"))
				{
					cellId = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
					if (cellId == null)
					{
						Debug.LogError("cant find LastCapturedObject with type " + additionalParams["lastCapturedSellType"]);
						return;
					}
				}
				else
				{
					cellId = _logic.Data.self.tutorialCapturedCellId;
					if (cellId == null)
					{
						Debug.LogError("cant find tutorialCapturedCellId " + _logic.Data.self.tutorialCapturedCellId);
						return;
					}
				}
			}
			else if (value == LastOpenedCell)
			{
				cellId = _logic.Data.self.globalMap.lastOpenedCell;
				if (cellId == null)
				{
					Debug.LogError("cant find last opened cell");
					return;
				}
			}

			// Arrow and highlight go to the same resolved id, so HiglightGlobalObjectOff needs the
			// same value and parameters to undo both.
			_dataCenter.GlobalMapView.ShowMapItemArrow(cellId);
			_dataCenter.GlobalMapView.HighlightMapItem(cellId, true);
		}

		[ActionHandler(TutorStartActionType.HiglightGlobalObjectOff)]
		protected void HiglightGlobalObjectOff(string value, Dictionary<string, string> additionalParams)
		{
			string cellId = value;
			if (value == LastCapturedCell)
			{
				if (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType"))
				{
					cellId = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
					if (cellId == null)
					{
						Debug.LogError("cant find LastCapturedObject with type " + additionalParams["lastCapturedSellType"]);
						return;
					}
				}
				else
				{
					cellId = _logic.Data.self.tutorialCapturedCellId;
					if (cellId == null)
					{
						Debug.LogError("cant find tutorialCapturedCellId " + _logic.Data.self.tutorialCapturedCellId);
						return;
					}
				}
			}
			else if (value == LastOpenedCell)
			{
				cellId = _logic.Data.self.globalMap.lastOpenedCell;
				if (cellId == null)
				{
					Debug.LogError("cant find last opened cell");
					return;
				}
			}

			_dataCenter.GlobalMapView.HideMapItemArrow(cellId);
			_dataCenter.GlobalMapView.HighlightMapItem(cellId, false);
		}

		[ActionHandler(TutorStartActionType.HighlightPlayerEnemyBase)]
		protected void HighlightPlayerEnemyBase(string value, Dictionary<string, string> additionalParams)
		{
			// The cell comes from the model, not from value; value only switches on or off, and
			// bool.Parse throws on text other than true or false.
			string cellId = _dataCenter.GlobalMapModel.GetFirstPlayerEnemyBaseCellId();
			if (cellId != null)
			{
				if(bool.Parse(value))
				{
					_dataCenter.GlobalMapView.ShowMapItemArrow(cellId);
					_dataCenter.GlobalMapView.HighlightMapItem(cellId, true);
					var pos = _dataCenter.GlobalMapView.GetItemPosition(cellId);
					// Turning on also moves the camera and makes the bubble interactable; turning
					// off only removes arrow and highlight.
					CameraManager.Instance.SetLookPoint(pos);
					_dataCenter.GlobalMapView.SetBubbleInteractable(cellId);
				}
				else
				{
					_dataCenter.GlobalMapView.HideMapItemArrow(cellId);
					_dataCenter.GlobalMapView.HighlightMapItem(cellId, false);
				}
			}
			else
			{
				Debug.LogError("cant find cell with player as enemy");
			}
		}

		[ActionHandler(TutorStartActionType.UnlockGlobalMapCellTap)]
		protected void UnlockGlobalMapCellTap(string value, Dictionary<string, string> additionalParams)
		{
			_dataCenter.GlobalMapView.ClickableCell = value;
		}

		[SkipHandler(TutorSkipActionType.GlobalMapCellTap)]
		protected void GlobalMapCellTap(string value, Dictionary<string, string> additionalParams)
		{
			// Compared by plain string equality with clicked ids; unlike GlobalObjectTap, no
			// placeholder resolution happens here.
			_awaitingGlobalMapCellTap = value;
			_dataCenter.GlobalMapView.OnCellClick += GlobalMapViewOnCellClick;
		}

		protected void GlobalMapViewOnCellClick(string cellId)
		{
			// Clicks on other cells keep the subscription; the match unsubscribes before
			// FireSkipAction, so the skip fires once.
			if (_awaitingGlobalMapCellTap == cellId)
			{
				_awaitingGlobalMapCellTap = null;
				_dataCenter.GlobalMapView.OnCellClick -= GlobalMapViewOnCellClick;
				FireSkipAction();
			}
		}

		[SkipHandler(TutorSkipActionType.PlayerEnemyBaseTap)]
		protected void PlayerEnemyBaseTap(string value, Dictionary<string, string> additionalParams)
		{
			string cellId = _dataCenter.GlobalMapModel.GetFirstPlayerEnemyBaseCellId();
			if (cellId != null)
			{
				// Input is limited to the enemy base cell, and the item's own Clicked event then
				// completes the skip.
				EventSystemManager.ExtendedInputModule.SetClickableObject(cellId);
				_globalView = _dataCenter.GlobalMapView.GetItem(cellId);
				_globalView.Clicked += GlobalViewOnClicked;
			}
			else
			{
				Debug.LogError("cant find cell with player as enemy");
			}
		}

		[SkipHandler(TutorSkipActionType.GlobalObjectTap)]
		protected void GlobalObjectTap(string value, Dictionary<string, string> additionalParams)
		{
			string cellId = value;
			if (value == LastCapturedCell)
			{
				if (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType"))
				{
					cellId = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
					if (cellId == null)
					{
						Debug.LogError("cant find LastCapturedObject with type " + additionalParams["lastCapturedSellType"]);
						return;
					}
				}
				else
				{
					cellId = _logic.Data.self.tutorialCapturedCellId;
					if (cellId == null)
					{
						Debug.LogError("cant find tutorialCapturedCellId " + _logic.Data.self.tutorialCapturedCellId);
						return;
					}
				}
			}
			else if (value == LastOpenedCell)
			{
				cellId = _logic.Data.self.globalMap.lastOpenedCell;
				if (cellId == null)
				{
					Debug.LogError("cant find last opened cell");
					return;
				}
			}
			_globalView = _dataCenter.GlobalMapView.GetItem(cellId);
			_globalView.Clicked += GlobalViewOnClicked;
		}

		private void GlobalViewOnClicked(Vector2? coords)
		{
			// Clearing first means a later click or ClearSkipEvents does nothing more; the coords
			// argument is ignored.
			_globalView.Clicked -= GlobalViewOnClicked;
			_globalView = null;
			FireSkipAction();
		}

		public override void ClearSkipEvents()
		{
			// Each pending wait is removed on its own; with nothing pending, nothing changes.
			if (_globalView != null)
			{
				_globalView.Clicked -= GlobalViewOnClicked;
				_globalView = null;
			}
            if (_awaitingGlobalMapCellTap != null)
            {
                _dataCenter.GlobalMapView.OnCellClick -= GlobalMapViewOnCellClick;
		        _awaitingGlobalMapCellTap = null;
            }
		}
	}
}
