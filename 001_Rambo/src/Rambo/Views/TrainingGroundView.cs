/*
 * Shows a training ground on the map: its hired units, its hero slot, a buy-units button and a
 * hiring tooltip. When the map object is initialised, it creates a TrainingGroundHeroView under
 * the object's "HeroPlace" child, if that child exists. On every units change it updates the hero
 * and either refreshes the unit count or loads a new unit prefab and placement prefab through a
 * task queue. When that queue completes, it initialises the placement with the loaded unit prefab.
 */
using Assets.Scripts.Rambo.Views;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using System.Collections.Generic;

namespace Rambo.Views
{
	public class TrainingGroundView : MapItemView<TrainingGroundModel>
	{
		/// <summary>
		/// Resource path of the hero container prefab, loaded through ResourceStorage.
		/// </summary>
		private const string HeroViewPrefabName = "Common/TrainingGroundHeroContainer";
		private string _currentUnitDefId;
		/// <summary>
		/// Filled by the prefab loading task's Complete handler and read once the queue completes.
		/// </summary>
		private Object _unitPrefab;
		private UnitPlacement _placement;
		private TrainingGroundHeroView _heroView;

		public bool HasHero { get { return _model.Hero != null; } }

		/// <summary>
		/// Allows two concurrent tasks, matching the two assets (unit prefab and placement prefab)
		/// that UpdateUnits queues at a time.
		/// </summary>
		private readonly TaskQueue<AssetLoadingTask> _unitLoadingQueue = new TaskQueue<AssetLoadingTask>(
			maxConcurrents: 2,
			finishOnStop: false,
			mode: TaskQueueMode.Independent
		);

		public Transform HeroPlace
		{
			get { return _heroView.transform; }
		}

		public int BuildingId
		{
			get { return _model.ItemId; }
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
		{
			base.AddMenuButtons(buttons);
			// Buying units is offered only in the "idle" and "training" states.
			if (_model.State.stateId == "idle" || _model.State.stateId == "training")
				buttons.Add(CanvasButtonType.BuyUnits, OnBuyUnits);
		}

		public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, GuiManager guiManager, bool swappable, IDamageStateProxy damageProxy)
		{
			base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
			_dataCenter.Data.self.tutorialStageChanged += OnTutorStateChanged;
			_unitLoadingQueue.Complete += OnUnitLoadingComplete;
		}

		void OnTutorStateChanged(string a)
		{
			UpdateHireTooltip();	
		}

		protected override void InitModelState()
		{
			_guiManager.TryGet<ScreenLocal>(screen => screen.TrySetUnitsMenuVisible(IsThisSelected));
			base.InitModelState();
			UpdateHireTooltip();
		}

		/// <summary>
		/// Drops the old hero view, so the next OnMapObjectInited builds a fresh one under the new
		/// map object.
		/// </summary>
		protected override void OnMapObjectInstantiated()
		{
			if (_heroView != null)
			{
				Destroy(_heroView.gameObject);
				_heroView = null;
			}
		}

		protected override void OnMapObjectInited()
		{
			base.OnMapObjectInited();

			if (_mapObject != null)
			{
				if (_heroView == null)
				{
					var heroPlace = _mapObject.transform.FindChild("HeroPlace");
					if (heroPlace != null)
					{
						var resource = ResourceStorage.Instance.Get<GameObject>(HeroViewPrefabName);
						// The hero view is created only once per map object and only when the
						// object has a "HeroPlace" child; otherwise the ground has no hero
						// display.
						_heroView = ((GameObject)resource.Asset).InstantiateInParent<TrainingGroundHeroView>(heroPlace);
						_heroView.Init(_model.ItemId, this, GetComponent<CommonMapItemSettings>(), _dataCenter, _guiManager);
					}
				}

				// Forces a full reload of units before subscribing, so the first display does not
				// depend on a change event.
				UpdateUnits(true);
				_model.UnitsChanged += OnUnitsChanged;
			}
		}

		private void ClearCurrentUnits()
		{
			if (_placement != null)
			{
				Destroy(_placement.gameObject);
				_placement = null;
			}
		}

		private void StopLoadingUnits()
		{
			_unitLoadingQueue.StopImmediately();
			_unitLoadingQueue.Clear();
		}

		private void OnUnitsChanged()
		{
			if (_model.State.stateId == "training")
				UpdateTimeProgressBar();
			
			UpdateSpeedUpCost();
			UpdateUnits(false);
		}

		private void UpdateUnits(bool force)
		{
			UpdateHireTooltip();

			if (_heroView != null)
				_heroView.HeroId = _model.HeroId;

			// Despite its name, this is true when the def id equals the one already shown. Forced
			// calls and changed ids both clear the placement and stop loading.
			var unitDefIdChanged = _model.UnitDefId == _currentUnitDefId;
			if (force || !unitDefIdChanged)
			{
				StopLoadingUnits();
				ClearCurrentUnits();
			}

			if (_model.UnitDefId == null)
			{
				_currentUnitDefId = null;
				return;
			}

			_currentUnitDefId = _model.UnitDefId;

			// Same unit type, not forced: if a load is still running, its completion will apply
			// the counts. Otherwise only the count on the existing placement is updated.
			if (!force && unitDefIdChanged)
			{
				// already set one and all ready to go
				if (_unitLoadingQueue.IsRunning)
					return;
				
				// just update unit count
				_placement.SetUnitCount(_model.CalculateUnitCount(), _model.CalculateUnitCapacity());
			}
			else
			{
				var unitDef = (UnitDef)_dataCenter.Defs.units[_currentUnitDefId];
				var prefabLoadingTask = new AssetLoadingTask(ResourceStorage.Instance.Get<Object>(unitDef.prefabId));
				// Stores the prefab so that OnUnitLoadingComplete can pass it to the placement.
				prefabLoadingTask.Complete += task => _unitPrefab = task.Asset;
				_unitLoadingQueue.Add(prefabLoadingTask);

				var placementLaodingTask = new AssetLoadingTask(ResourceStorage.Instance.Get<Object>(unitDef.placementPrefabId));
				placementLaodingTask.Complete += OnUnitPlacementLoaded;
				_unitLoadingQueue.Add(placementLaodingTask);

				_unitLoadingQueue.Start();
			}
		}

		private void OnUnitPlacementLoaded(AssetLoadingTask task)
		{
			// The placement is parented to the map object and set to local zero, so it sits at the
			// building's origin.
			_placement = ((GameObject)Instantiate(task.Asset))
				.GetComponent<UnitPlacement>();
			_placement.transform.parent = _mapObject.transform;
			_placement.transform.localPosition = Vector3.zero;
		}

		private void OnUnitLoadingComplete(AssetLoadingTask task)
		{
			// Needs both _unitPrefab and _placement from the two queued tasks.
			_placement.Init((GameObject)_unitPrefab, _model.CalculateUnitCount(), _model.CalculateUnitCapacity());
		}

		private void OnBuyUnits()
		{
			_guiManager.Show<TrainingDialog>(DisplayMode.Unique)
				.Init(_dataCenter.MapModel.GetTrainingGrounds(), _model.ItemId);
		}

		/// <summary>
		/// Stops pending loads before base teardown, so no load callback arrives after destruction.
		/// </summary>
		public override void OnDestroy()
		{
			_model.UnitsChanged -= OnUnitsChanged;
			_unitLoadingQueue.Complete -= OnUnitLoadingComplete;

			_dataCenter.Data.self.tutorialStageChanged -= OnTutorStateChanged;
			StopLoadingUnits();
			base.OnDestroy();
		}

		public override void SwitchState(bool clear = false)
		{
			base.SwitchState(clear);
			_guiManager.TryGet<ScreenLocal>(screen => screen.TrySetUnitsMenuVisible(IsThisSelected));
			UpdateHireTooltip();
		}

		private void UpdateHireTooltip()
		{
			// Can be reached from the tutorial event before the menu exists, so it returns
			// silently in that case.
			if (_menuManager == null)
				return;

			var isTutorialActive = _dataCenter.Data.self.tutorialStage != null;

			// Hidden during any tutorial stage, in any state other than idle, or while selected.
			if (isTutorialActive || _model.State.stateId != "idle" || IsThisSelected)
			{
				_menuManager.HideTooltip();
				return;
			}

			// Shown when no unit type is set or some unit space is free; hidden when the squad is
			// full.
			if (_model.UnitDefId == null || _model.EmptyUnitFreeSpace() > 0)
			{
				const string hiringTooltipKey = "squad_strengthen_button";
				_menuManager.ShowTooltip(Locale.TryGet(hiringTooltipKey));
			}
			else
			{
				_menuManager.HideTooltip();
			}
		}
	}
}
