/*
 * Loads the map prefab named by the init state's map def, instantiates it under the battle root
 * and exposes its level components to later tasks. An unknown map id or a failed load raises
 * Error, while a prefab that loads but cannot be instantiated throws. Stop releases the location
 * resource and clears the reference.
 */
using System;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Initialization;
using rambo.battle;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
    public class LoadLocationTask : ITask<ILoadingTask>, ILoadingTask
    {
        private IResource<GameObject> _locationResource;
        private readonly IBattleDataProvider _battleDataProvider;

        //-----------LoadingTask-----------
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        
        /// <summary>
        /// Fixed weight this task reports, paired with a Progress of -1.
        /// </summary>
        public int Weight { get { return 10; } }
        public float Progress { get { return -1; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get { return "LL"; } }
        //---------------------------------

        public LoadLocationTask(IBattleDataProvider battleDataProvider)
        {
            _battleDataProvider = battleDataProvider;
        }


        /// <summary>
        /// The instantiated location; it stays null until loading succeeds.
        /// </summary>
        public GameObject Location { get; private set; }
        public LevelData LevelData { get; private set; }
        public SetLightmapPerPrefab LightmapSettings { get; private set; }
        public LevelEventHandler LevelEventHandler { get; private set; }

        public void Start()
        {
            
            var mapDefId = _battleDataProvider.InitState.mapId;

            // Checking exists first turns an unknown map id into Error instead of a lookup on a
            // missing def.
            if (_battleDataProvider.Defs.maps.exists(mapDefId))
            {
                var mapDef = _battleDataProvider.Defs.maps.get(mapDefId) as MapDef;
                _locationResource = ResourceStorage.Instance.Get<GameObject>(mapDef.prefab);
                // Loading continues in OnLocationLoaded when the asset arrives.
                _locationResource.GetAsset(OnLocationLoaded);
            }
            else
            {
                if (Error != null)
                    Error.Invoke(this);
            }
        }

        public void Stop()
        {
            if (_locationResource != null)
            {
                _locationResource.Dispose();
                _locationResource = null;
            }
        }

        private void OnLocationLoaded(GameObject prefab)
        {
            if (prefab != null)
            {
                // Placed at the world origin with no rotation.
                Location = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

                // This failure throws out of the callback instead of raising Error.
                if (Location == null)
                    throw new Exception("Can't instantiate location prefab");

                GameObjectManager.Instance.MoveToParent(GoType.Battle, Location.transform);

                // Each of these components may be null if the prefab lacks it; the last two are
                // searched in children too.
                LightmapSettings = Location.GetComponent<SetLightmapPerPrefab>();
                LevelData = Location.GetComponent<LevelData>();
                LevelEventHandler = Location.GetComponentInChildren<LevelEventHandler>();

                var grid = Location.GetComponentInChildren<Grid>();
                // A Grid found in the location is hidden.
                if (grid != null)
                    grid.Show(false);

                // Fog settings come from the location's LevelData.
                CameraManager.Instance.SetFogData(LevelData);
                
                // Complete fires only after the location is placed and its components are read.
                if (Complete != null)
                    Complete.Invoke(this);

            }
            else
            {
                if (Error != null)
                    Error.Invoke(this);
            }
        }
    }
}
