/*
 * Places a map item the player is buying. Create drops a preview at the nearest free spot around
 * the screen centre, and the player drags it, then accepts or cancels from its menu. Accepting
 * confirms payment through MapItemLocation, buys the item at the preview's position, and for
 * non-carrier states sends a purchase statistic. It then destroys the preview and, for items with
 * no build duration that are still under their limit, opens another preview at once. During the
 * purchase it listens to MapItemModelCreated so the new item's view is preloaded, and _mode
 * mirrors the location mode so it can be reapplied later.
 */
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Tools
{
	public class BuyTool : MapItemBase
	{
		private string _defId;
		private ISharedLogic _logic;
		private GuiManager _guiManager;
		private IDefenseModel _defenseModel;
		private LocationMode _mode;
		private LocationMapItemMenuManager _menuManager;
		private MapItemLocation _mapItemLocation;

		/// <summary>
		/// Lazily adds the location menu manager; CreateMenuManager is empty, so only this getter
		/// creates it.
		/// </summary>
		protected override MapItemMenuManager MenuManager {
			get {
				if (_menuManager == null) {
					_menuManager = gameObject.AddComponent<LocationMapItemMenuManager> ();
				}
				return _menuManager;
			}
		}

		protected override void CreateMenuManager() { }

		public static void Create(string defId, DataCenter dataCenter,  ISharedLogic logic, GuiManager guiManager) {
			var toolPrefab = Resources.Load<GameObject>("Common/MapItemBase");
			var def = dataCenter.Defs.mapItems[defId];
			// Projects the screen centre onto the ground, falling back to Vector3.zero, and asks
			// the map for the nearest free rectangle of def.size. pos is used even when isPosValid
			// is false.
			bool isPosValid = dataCenter.MapModel.TryGetNearestFreeRect((CameraManager.Instance.GetGroundCollision(new Vector2(UnityEngine.Screen.width / 2.0f, UnityEngine.Screen.height / 2.0f)) ?? Vector3.zero).Vector3ToVector2(), def.size, out Vector2 pos);
			GameObject go = (GameObject)Instantiate(toolPrefab);
			go.transform.position = pos.Vector2ToVector3();
			// The camera centres on the new preview.
			CameraManager.Instance.SetLookPoint(go.transform.position);

			BuyTool tool = go.AddComponent<BuyTool>();
			tool.Init(defId, def, isPosValid, dataCenter, logic, guiManager);
		}

		private void Init(string defId, MapItemDef def, bool isPosValid, DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager){
			SetDataCenter(dataCenter);
			SetValidPos(isPosValid);
			Init(def);
			_logic = logic;
			_defId = defId;
			_guiManager = guiManager;
			_defenseModel = def.GetDefenseModel();
			_mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _logic, _dataCenter);
			Preload();
			// The preview shows the first level's idle prefab.
			CreateObject(_def.levels[0].states["idle"].prefabId);
			ClearSelection();
			// Selection is cleared first so that this preview becomes the only selected item.
			EventProvider.Selected = this;
		}

		protected override void OnMapObjectInited()
		{
			base.OnMapObjectInited();
			ValidPosChanged();
			// The preview stays in Moving if it was already moving or its position is invalid;
			// otherwise it switches to Normal.
			SetLocationMode((_mode != LocationMode.Moving && IsValidPos) ? LocationMode.Normal : LocationMode.Moving);
			CreateEffect(EffectType.Move, OnMoveEffectCreated);
			if (_defenseModel != null) {
				// Only items with a defense model get a range circle.
				CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
			}
		}

		protected override void SetLocationMode(LocationMode mode)
		{
			_mode = mode;
			base.SetLocationMode(mode);
		}

		private void OnMoveEffectCreated(GameObject go)
		{
			base.OnMoveEffectCreated(go);
			// Reapplies the stored mode now that the move effect exists.
			SetLocationMode(_mode);
		}

		private void OnRangeEffectCreated(GameObject effect) {
			var rangeEffect = effect.GetComponent<CircleRange>();
			rangeEffect.SetRange(_defenseModel.MinRange, _defenseModel.MaxRange);
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
		{
			buttons[CanvasButtonType.Cancel] = OnCanceled;
			buttons[CanvasButtonType.Accept] = OnAccepted;
		}

		public void OnAccepted()
		{
			MineDef mineDef = _def as MineDef;
			// Mines are priced at their researched mine level; other items use level 0.
			int mineLevel = mineDef == null ? 0 : _dataCenter.ResearchModel.GetMineLevel(_defId);
			// The callback inverts enough, so spendReal is true exactly when resources fall short;
			// the builders flag is ignored.
			_mapItemLocation.ProcessPurchasing(DefTools.GetBuildCost(_def, mineLevel), _def.buildDuration.HasValue, _guiManager, delegate (bool enough, bool builders){ Accept(!enough, transform.position.Vector3ToVector2()); });
		}

		public void OnCanceled()
		{
			Close();
		}

		private void Close()
		{
			Destroy(gameObject);
			// Unity defers Destroy to the end of the frame, so this call still runs on the
			// component.
			SetLocationMode(LocationMode.Normal);
		}

		private void Accept(bool spendReal, Vector2 pos)
		{
			// Subscribed only around BuyMapItem, so preloading applies only to items created by
			// this purchase.
			_dataCenter.MapModel.MapItemModelCreated += OnMapItemModelCreated;
			PlayerResources prevResources = null;
			if (!GameStateManager.GameState.IsCarrier) {
				// Cost recorded for the statistic; when resources fall short, the missing part is
				// replaced by its price from GetResourcesCost.
				prevResources = PlayerResources.Create(_def.buildCost);
				if (!_dataCenter.PlayerModel.IsResourcesEnough(prevResources, out PlayerResources shortResources)) {
					prevResources = prevResources - shortResources + PlayerResources.Create(_logic.Queries.GetResourcesCost(shortResources.GetData()));
				}
			}
			_mapItemLocation.BuyMapItem(_defId, (int)pos.x, (int)pos.y, spendReal);
			_dataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
			// Counts are read after the purchase, so they already include the new item.
			var curBuildingCount = _dataCenter.MapModel.GetMapItemsCount(_def.type);
			var maxBuildingCount = _dataCenter.MapModel.GetMapItemsLimit(_def.type);

			if(!GameStateManager.GameState.IsCarrier)
			{
				var buildingPurchaseEvent = MellanoStats.CreateEvent<BuildingPurchaseEvent>(false);
				buildingPurchaseEvent.BuildingName = _defId;
				buildingPurchaseEvent.MarketType = _def.marketType;
				buildingPurchaseEvent.CostProduct = prevResources.GetResource("product");
				buildingPurchaseEvent.CostBucks = prevResources.GetResource("bucks");
				buildingPurchaseEvent.CostWood = prevResources.GetResource("wood");
				buildingPurchaseEvent.CostIron = prevResources.GetResource("iron");
				buildingPurchaseEvent.CostStone = prevResources.GetResource("stone");
				buildingPurchaseEvent.CostReal = prevResources.GetResource("real");
				// buildDuration is in milliseconds, so 90000 is reported as 90.
				buildingPurchaseEvent.BuildTime = _def.buildDuration.HasValue ? _def.buildDuration.Value / 1000 : 0;
				// Minus one excludes the item just bought.
				buildingPurchaseEvent.CurrentBuildingCount = curBuildingCount - 1;
				buildingPurchaseEvent.MaxBuildingCount = maxBuildingCount;
				MellanoStats.SendEvent(buildingPurchaseEvent, null);
			}

			Close();

			// Instant items still under the limit reopen the tool; with 3 of 5 built, a new
			// preview appears.
			if (!_def.buildDuration.HasValue && curBuildingCount < maxBuildingCount)
			{
				Create(_defId, _dataCenter, _logic, _guiManager);
			} 
		 
		}

		void OnMapItemModelCreated(IMapItemModel mapItemModel, bool isSilentCreation)
		{
			// Items still in the "building" state are not preloaded.
			if (mapItemModel.State.stateId == "building") {
				return;
			}
			var mapItemView = _dataCenter.MapView.GetMapItemView(mapItemModel.ItemId) as MapItemBase;
			if (mapItemView == null)
				return;

			mapItemView.Preload();
		}

		protected override void ValidPosChanged()
		{
			// Does nothing until the menu manager exists.
			if(_menuManager != null)
				_menuManager.EnableButton(CanvasButtonType.Accept, IsValidPos);
		}

		public override void OnPointerClick (UnityEngine.EventSystems.BaseEventData eventData) {
			// Clicking the preview while it is already selected is ignored.
			if (IsThisSelected) {
				return;
			}
			base.OnPointerClick(eventData);
		}

		public override void SwitchState (bool clear = false) {
			// Only a clearing switch closes the preview; any other switch does nothing.
			if (clear) {
				Close();
			}
		}

		public override void OnPointerUp (UnityEngine.EventSystems.BaseEventData eventData) {
			// On release the mode becomes Normal at a valid spot and Moving otherwise; levitation
			// stops only at a valid spot.
			SetLocationMode(IsValidPos ? LocationMode.Normal : LocationMode.Moving);
			base.OnPointerUp(eventData);
			if(IsValidPos)
				StopLevitation();
		}

        protected override void ShowMenu (bool show) {
            // The show argument is ignored, so the menu is visible exactly while this preview is
            // selected.
            base.ShowMenu(IsThisSelected);
        }

        protected override void OnObjectLoaded (UnityEngine.Object obj) {
            base.OnObjectLoaded(obj);
            ShowResourceStorageCurrentResources();
        }

        protected void ShowResourceStorageCurrentResources() {
            // After the model loads, the render helper's disable factor is reset to 0 if a helper
            // exists.
            if (_renderHelper != null)
                _renderHelper.SetDisableFactor(0);
        }
    }
}
