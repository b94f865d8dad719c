/*
 * Lets the player place a hero on the island map by dragging a temporary placement marker, then
 * accept or cancel. Init must run first: it loads the marker definition, selects the tool and
 * finds any range-boost skill. Once the map object exists, the hero model is loaded and the boost
 * radius is shown. Each drag either snaps the marker to grid cells inside the ground bounds or,
 * beyond the far z edge, looks for a training ground to drop onto. Accept hands the final position
 * and target to PlacingHeroController.FinishHeroPlacement. Both accept and cancel end by
 * destroying the tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using Rambo.Gui.Data;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using rambo.battle;

namespace Rambo.Tools
{
	public class HeroTool : MapItemBase
	{
		private int? _replacingHeroId;
		private int _heroId;
		private ISharedLogic _logic;
		private GuiManager _guiManager;
		private HeroLoader _loader;
		/// <summary>
		/// Set by OnDrag when the pointer is past the far ground edge; in that case _tgView holds
		/// the training ground under the pointer, or null.
		/// </summary>
		private bool _isOutside;
		private TrainingGroundView _tgView;
		/// <summary>
		/// Null when the hero's skill has no range-boost effect; every boost preview step checks
		/// this field.
		/// </summary>
		private RangeBuildingBoostSkillDef _rangeBuildingBoostSkillDef;
		private HeroActionData _currentHeroActionData;
		private HeroActionData _targetHeroActionData;
		private LocationMapItemMenuManager _menuManager;

		MapItemLocation _mapItemLocation;
		
		public HeroTool()
		{
		}

		/// <summary>
		/// Adds the menu manager component on first use and reuses it after that.
		/// </summary>
		protected override MapItemMenuManager MenuManager
		{
			get
			{
				if (_menuManager == null)
				{
					_menuManager = gameObject.AddComponent<LocationMapItemMenuManager>();
				}
				return _menuManager;
			}
		}

		/// <summary>
		/// Left empty because the MenuManager property creates the manager on demand.
		/// </summary>
		protected override void CreateMenuManager()
		{ }

		public override void OnDestroy()
		{
			base.OnDestroy();
			// Stops a hero load that may still be running when the tool is destroyed before
			// loading ends.
			if (_loader != null)
				_loader.StopLoadingHero();
		}

		public void Init(int heroId, DataCenter dataCenter, HeroActionData currentHeroActionData, HeroActionData targetHeroActionData, ISharedLogic logic, GuiManager guiManager, int? replacingHeroId = null)
		{
			_logic = logic;
			SetDataCenter(dataCenter);
			_mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _logic, _dataCenter);
			_currentHeroActionData = currentHeroActionData;
			_targetHeroActionData = targetHeroActionData;
			Init(_logic.Defs.mapItems["heroPlace"]);
			_heroId = heroId;
			_replacingHeroId = replacingHeroId;
			_guiManager = guiManager;
			CreateObject(_def.levels[0].states["idle"].prefabId);
			EventProvider.Selected = this;
			Hero hero = _logic.Data.self.heroes[_heroId];
			// Takes the first skill effect that has a rangeBuildingBoost; without one, no boost
			// radius or boosted items are shown.
			HeroSkillEffectDef skillEffectDef = _logic.Defs.heroSkills[_logic.Defs.heroes[hero.defId].skillId].effects.FirstOrDefault(s => s.rangeBuildingBoost != null);
			if (skillEffectDef != null)
				_rangeBuildingBoostSkillDef = skillEffectDef.rangeBuildingBoost;
		}

		protected override void OnMapObjectInited()
		{
			base.OnMapObjectInited();
			SetLocationMode(LocationMode.Buying);
			CreateEffect(Fx.EffectType.Move, OnMoveEffectCreated);

			// Loads the hero model under the marker's EffectPoint/HeroPlace child.
			if (_loader == null)
				_loader = new HeroLoader(_dataCenter, transform.FindChild("EffectPoint/HeroPlace"));

			string heroId = _logic.Data.self.heroes[_heroId].defId;
			_loader.LoadHero(heroId);
			if (_rangeBuildingBoostSkillDef != null)
				CreateEffect(Fx.EffectType.DamageZone, OnRangeEffectCreated);
		}

		private void OnRangeEffectCreated(GameObject effectObject)
		{
			var effect = effectObject.GetComponent<Fx.CircleRange>();
			effect.SetRange(0, _rangeBuildingBoostSkillDef.radius);
		}

		protected override void SetLocationMode(LocationMode mode)
		{
			base.SetLocationMode(mode);
			if (_rangeBuildingBoostSkillDef != null)
			{
				// Recomputes the boost preview on every mode change: each item within the radius
				// of _curPos whose ApplyBoostSkillEffects returns stats is mapped to this hero's
				// id.
				HeroModel model = _dataCenter.HeroesModel.Heroes[_heroId];
				int skillLevel = model.CalculateSkillPowerForView(0);
				int[] itemIds = _dataCenter.MapModel.BattleMapHelper.getItemsInRadius((int)_curPos.x, (int)_curPos.y, _rangeBuildingBoostSkillDef.radius);
				Dictionary<int, int> boostedIds = new Dictionary<int, int>();
				foreach (int id in itemIds)
				{
					IMapItemModel item = _dataCenter.MapModel.GetMapItem(id);
					MapObjectStats stats = item.ApplyBoostSkillEffects(model.BattleSkillDef, skillLevel);
					if (stats != null)
						boostedIds[id] = model.Id;
				}
				_dataCenter.MapView.SetBoostedItems(boostedIds);
			}
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
		{
			buttons[CanvasButtonType.Cancel] = OnCanceled;
			buttons[CanvasButtonType.Accept] = OnAccepted;
		}

		public void OnAccepted()
		{
			PlacingHeroController.FinishHeroPlacement(_logic, _dataCenter, _guiManager, _currentHeroActionData, _targetHeroActionData, _heroId, _isOutside, _tgView, transform.position, _replacingHeroId, _mapItemLocation);
			Close();
		}

		public void OnCanceled()
		{
			Close();
		}

		private void Close()
		{
			if (_rangeBuildingBoostSkillDef != null)
			{
				_dataCenter.MapView.ClearBoostedItems();
				// Cleared before SetLocationMode below, so that call skips the boost preview and
				// does not mark again the items just cleared.
				_rangeBuildingBoostSkillDef = null;
			}
			// Unity destroys the object at the end of the frame, so the mode change below still
			// runs on a live object.
			Destroy(gameObject);
			SetLocationMode(LocationMode.Normal);
		}

		protected override void ValidPosChanged()
		{
			// Accept is enabled only while the current position is valid.
			if (_menuManager != null)
				_menuManager.EnableButton(CanvasButtonType.Accept, IsValidPos);
		}

		public override void OnPointerClick(BaseEventData eventData)
		{
			if (IsThisSelected)
				return;
			base.OnPointerClick(eventData);
		}

		public override void SwitchState(bool clear = false)
		{
			if (clear)
				Close();
		}
		
		public override void OnPointerUp(BaseEventData eventData)
		{
			// When dropped outside, the marker stays in Normal mode. Inside, an invalid spot stays
			// in Moving mode so the player can keep adjusting it.
			if (_isOutside)
				SetLocationMode(LocationMode.Normal);
			else
				SetLocationMode(IsValidPos ? LocationMode.Normal : LocationMode.Moving);
			base.OnPointerUp(eventData);
		}

		public override void OnDrag(BaseEventData eventData)
		{
			_pressTime = -1;
			if (!_moveable)
				return;
			if (IsThisSelected)
			{
				PointerEventData pointerEventData = eventData as PointerEventData;
				if (pointerEventData == null)
					return;
				Vector3? worldPos = Common.CameraManager.Instance.GetGroundCollision(pointerEventData.position);
				if (worldPos == null)
					return;
				// The offset comes from the same pointer position as worldPos, so on the first
				// drag frame the marker stays put. Later frames move it by the pointer delta.
				if (_moveOffset == null)
				{
					// get 'mouse click offset', for example, if user click on middle of actor with his finger we need to know on what exactly point he holds actor  
					Vector3? diff = Common.CameraManager.Instance.GetGroundCollision(pointerEventData.position);
					if (diff == null)
						return;
					_moveOffset = transform.position - diff;
				}
				Vector3 curWorldPos = worldPos.Value + _moveOffset.Value;

				Vector3 newPos = RoundVector(curWorldPos);
				if (!newPos.Equals(_prevNormPos))
				{
					// The carrier state ignores the far z limit, and z is then clamped to max − 1.
					// Otherwise, reaching max z counts as leaving the ground for the
					// training-ground branch.
					if (newPos.z < _maxGroundBounds.z || GameStateManager.GameState.IsCarrier)
					{
						curWorldPos.z = newPos.z;
						if (newPos.z < _minGroundBounds.z)
							curWorldPos.z = _minGroundBounds.z;
						else if (newPos.z > _maxGroundBounds.z - 1)
							curWorldPos.z = _maxGroundBounds.z - 1;
						// Clamps x to [min, max − 1]. For example, with max x = 40, a rounded x of
						// 45 becomes 39.
						if (newPos.x > _maxGroundBounds.x - 1)
							curWorldPos.x = _maxGroundBounds.x - 1;
						else if (newPos.x < _minGroundBounds.x)
							curWorldPos.x = _minGroundBounds.x;
						else
							curWorldPos.x = newPos.x;

						if (_startPos != null)
						{
							_curPos = Utils.Converter.Vector3ToVector2(curWorldPos);
							SetValidPos(_dataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos.Value));
							SetLocationMode(LocationMode.Moving);
						}

						_tgView = null;
						_isOutside = false;
					}
					else
					{
						_isOutside = true;
						_tgView = GetTraningGround(pointerEventData.position);
						if (_startPos != null)
						{
							// Snaps to a free training ground's hero place, offset by half a cell
							// in x and z. The spot is valid only if a training ground was hit and
							// it has no hero.
							if (_tgView != null && !_tgView.HasHero && _tgView.HeroPlace != null)
								curWorldPos = _tgView.HeroPlace.position - new Vector3(0.5f, 0.0f, 0.5f);

							_curPos = Utils.Converter.Vector3ToVector2(curWorldPos);
							SetValidPos(_tgView != null && !_tgView.HasHero);
							SetLocationMode(LocationMode.Normal);
						}
					}

					transform.position = curWorldPos;
					_prevNormPos = curWorldPos;
				}
				eventData.Use();
			}
		}

		public TrainingGroundView GetTraningGround(Vector2 position)
		{
			Ray r = Common.CameraManager.Instance.GetCameraGameObject(Common.CameraType.LocalIsland).camera.ScreenPointToRay(position);
			// RaycastAll returns hits in no set order, so the first TrainingGroundView found is
			// not necessarily the nearest.
			RaycastHit[] hits = Physics.RaycastAll(r);
			foreach (var hit in hits)
			{
				TrainingGroundView obj = hit.collider.gameObject.GetComponentInChildren<TrainingGroundView>();
				if (obj != null)
					return obj;
			}
			return null;
		}

		protected override void ShowMenu(bool show)
		{
			// Ignores the requested value and shows the menu only while this tool is selected.
			base.ShowMenu(IsThisSelected);
		}
	}
}
