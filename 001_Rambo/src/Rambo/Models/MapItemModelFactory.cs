/*
 * Builds the runtime model object for a map item from its definition. The exact runtime type of
 * the definition picks the model class from a fixed table, and reflection then constructs that
 * class with the shared services this factory holds. One instance serves any number of Create
 * calls. The obstacles controller is read through an accessor on every call rather than stored, so
 * each new model gets whichever controller the accessor returns at that moment.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui;
using Rambo.Models.ClanBase;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models {
	public class MapItemModelFactory {
		private readonly ITickScheduler                               _tickScheduler;
		private readonly ISharedLogic                                 _sharedLogic;
		private readonly Func<ObstaclesController>                    _obstaclesMapAccessor;
		private readonly DataCenter                                   _dataCenter;
		/// <summary>
		/// Maps definition types to model types. Matching is by exact type, so a subclass of a
		/// listed definition is not found. Several definitions can share one model class, as
		/// TowerDef and MachineGunDef both do here.
		/// </summary>
		private readonly Dictionary<Type, Type>                       _map = new Dictionary<Type, Type>{
			{typeof(HeadquartersDef), typeof(HeadquartersModel)},
			{typeof(OutpostDef), typeof(OutpostModel)},
			{typeof(ResGeneratorDef), typeof(ResGeneratorModel)},
			{typeof(CommandPostDef), typeof(CommandPostModel)},
			{typeof(ResourceStorageDef), typeof(ResStorageModel)},
			{typeof(TrainingGroundDef), typeof(TrainingGroundModel)},
			{typeof(DockDef), typeof(DockModel)},
			{typeof(TowerDef), typeof(SniperTowerModel)},
			{typeof(MachineGunDef), typeof(SniperTowerModel)},
			{typeof(BuildersBaseDef), typeof(BuildersBaseModel)},
			{typeof(HeroPlaceDef), typeof(HeroPlaceModel)},
			{typeof(MercenaryCenterDef), typeof(MercenaryCenterModel)},
			{typeof(TrainingCampDef), typeof(AcademyModel)},
			{typeof(SafeBoxDef), typeof(SafeBoxModel)},
			{typeof(ObstacleDef), typeof(ObstacleModel)},
			{typeof(MineDef), typeof(MineModel)},
			{typeof(RocketLauncherDef), typeof(RocketLauncherModel)},
			{typeof(TeslaTowerDef), typeof(TimeTowerModel)},
			{typeof(AcidGunDef), typeof(AcidGunModel)},
			{typeof(SupplyMapItemDef), typeof(SupplyMapItemModel)},
			{typeof(HeroTombDef), typeof(HeroTombModel)},
			{typeof(DeployTransportDef), typeof(DeployTransportModel)},
			{typeof(ClanHeadquartersDef), typeof(ClanBase.ClanHeadquartersModel)},
			{typeof(ClanFactoryDef), typeof(ClanBase.ClanFactoryModel)},
			{typeof(ClanClubDef), typeof(ClanBase.ClanClubModel)},
			{typeof(LockedAreaDef), typeof(ClanLockedAreaModel)},
			{typeof(AirportDef), typeof(AirportModel)},
			{typeof(BlackMarketDef), typeof(BlackMarketModel)},
		};

        public MapItemModelFactory(ISharedLogic sharedLogic, ITickScheduler tickScheduler, DataCenter dataCenter, Func<ObstaclesController> obstaclesMapAccessor) {
            _tickScheduler = tickScheduler;
            _sharedLogic = sharedLogic;
            _obstaclesMapAccessor = obstaclesMapAccessor;
            _dataCenter = dataCenter;
        }

        /// <summary>
        /// Looks up the model class for def and constructs it. If def's type is not in the table,
        /// it logs the item's defId, itemId and the model object's type name, then throws. The
        /// model class must have a public constructor taking (MapItem, definition, ISharedLogic,
        /// ITickScheduler, ObstaclesController, DataCenter) in that order, or
        /// Activator.CreateInstance fails at runtime.
        /// </summary>
        public IMapItemModel Create(MapItemDef def, MapItem model) {
            var defType = def.GetType();
            if (!_map.ContainsKey(defType)) {
				Debug.Log("model.defId:" + model.defId);
				Debug.Log("model.itemId:" + model.itemId);
				Debug.Log("type name:" + model.GetType().Name);
                throw new Exception(string.Format("No model type specified for {0}. Check MapItemModelFactory", defType.Name));
            }
			var modelType = _map[defType];
			// For a HeadquartersDef this calls new HeadquartersModel(model, def, _sharedLogic,
			// _tickScheduler, obstacles, _dataCenter) by reflection and casts the result to
			// IMapItemModel.
			return (IMapItemModel) Activator.CreateInstance(modelType, model, def, _sharedLogic, _tickScheduler, _obstaclesMapAccessor(), _dataCenter);
		}
	}
}
