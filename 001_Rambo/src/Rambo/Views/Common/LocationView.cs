/*
 * Loads a location prefab for the map model, keeps the scene objects found inside it, and reports
 * when loading ends. Init subscribes to the model's LocationChanged. Each change recomputes the
 * deploy edges, then either reloads the prefab or only moves the locked area. Loading clears
 * Loaded and LevelData, and LocationLoaded fills them when the asset callback fires. The other
 * members read or adjust what was found in the loaded prefab, so they need a loaded location
 * first.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class LocationView : IDisposable
    {
        public event Action LevelLoadDone;
        public event Action<LocationMode, Vector3> LocationModeChanged;
		
        /// <summary>
        /// Starts true, so the first SetEnabled(true) changes nothing.
        /// </summary>
        private bool _isEnabled = true;
        private SetLightmapPerPrefab _lightmapSettings;
        private Grid _grid;
        private Barrier _barrier;
        /// <summary>
        /// Cache of transport path components keyed by the requested type; it is cleared on
        /// Dispose.
        /// </summary>
        private Dictionary<Type, TransportPath> _pathes;
        private GameObject _location;
        private MapModel _model;
        private IResource<GameObject> _locationRes = null;
        private GuiManager _guiManger;	

        public bool Loaded { get; private set; }
        public LevelData LevelData { get; private set; }
        public LevelEventHandler LevelEventHandler { get; private set; }
        public LocationMode LocationMode { get; private set; }
        public Vector3 LeftDeployEdge { get; private set; }
        public Vector3 RightDeployEdge { get; private set; }

        public SportingBoat SportingBoat
        {
            get { return LevelData != null ? LevelData.SportingBoat : null; }
        }

        public LocationView(MapModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            _model = model;
        }

        /// <summary>
        /// Subscribes to the model here rather than in the constructor, so no location loads before
        /// the GUI manager is stored for SportingBoat.Init. The dataCenter argument is not used.
        /// </summary>
        public void Init(DataCenter dataCenter, GuiManager guiManger)
        {
            _guiManger = guiManger;
            LocationMode = LocationMode.Normal;
            _model.LocationChanged += LocationChanged;
        }
		
		/// <summary>
		/// Always reloads the prefab, unlike model events, which can pass false and only move the
		/// locked area.
		/// </summary>
		public void ChangeLocation(LocationDef location)
		{
			LocationChanged(location, true);
		}

        /// <summary>
        /// Re-runs the setup that LocationLoaded performs on LevelData, fog and lightmaps;
        /// LevelData is null until a location has loaded.
        /// </summary>
        public void Initialize()
        {
	        LevelData.Initialize();
	        CameraManager.Instance.SetFogData(LevelData);
            _lightmapSettings.Initialize();
        }

        /// <summary>
        /// The mode and event are applied even when the location has no Grid.
        /// </summary>
        public void SetLocationMode(LocationMode mode, Vector3 centerPoint)
        {
            LocationMode = mode;
            // The grid is visible only while an item is placed or moved (Buying and Moving modes).
            bool showGreed = mode == LocationMode.Buying || mode == LocationMode.Moving;
            if (_grid != null)
            {
                _grid.SetBounds(_model.GetBuildLocationBounds());
                _grid.Show(showGreed);
                _grid.SetCenterPoint(centerPoint, _model.GetBitmap());
            }
            if (LocationModeChanged != null)
                LocationModeChanged(mode, centerPoint);
        }

        private void LocationChanged(LocationDef location, bool reloadMainPrefab)
        {
            // Deploy edges are updated before any reload, so they are current even while the
            // prefab is still loading.
            UpdateDeployEdges(location.deploy);
            if(reloadMainPrefab)
                LoadLocation(location.prefabId);
            else
                UpdateLockedArea();
        }

        private void UpdateLockedArea()
        {
            if (LevelData != null)
            {
                // Does nothing when no slot named "lockedArea" exists; otherwise its x is aligned
                // with the left edge of the build bounds.
                Transform locketArea = LevelData.GetSlotPosition("lockedArea");
                if (locketArea != null)
                    locketArea.position = new Vector3(_model.GetBuildLocationBounds().min.x, 0, 0);
            }
        }

        /// <summary>
        /// The left edge is the point with the smallest y, and a tie goes to the larger x. The
        /// right edge is the point with the smallest x, and a tie goes to the larger y. Points
        /// (2,5), (3,5), (1,7) give a left edge of (3,0,5) and a right edge of (1,0,7). An empty
        /// deploy keeps the extreme starting values. Source y maps to z.
        /// </summary>
        private void UpdateDeployEdges(lanvetor.rambo.vector.Vector[][] deploy)
        {
            LeftDeployEdge = new Vector3(float.MinValue, 0, float.MaxValue);
            RightDeployEdge = new Vector3(float.MaxValue, 0, float.MinValue);
            foreach (var linkedPoints in deploy)
            {
                foreach (var linkedPoint in linkedPoints)
                {
                    if ((LeftDeployEdge.z - linkedPoint.y) > float.Epsilon || 
                        (Mathf.Abs(LeftDeployEdge.z - linkedPoint.y) < float.Epsilon && LeftDeployEdge.x < linkedPoint.x))
                        LeftDeployEdge = new Vector3((float)linkedPoint.x, 0, (float)linkedPoint.y);
                    if ((RightDeployEdge.x - linkedPoint.x) > float.Epsilon ||
                        (Mathf.Abs(RightDeployEdge.x - linkedPoint.x) < float.Epsilon && RightDeployEdge.z < linkedPoint.y))
                        RightDeployEdge = new Vector3((float)linkedPoint.x, 0, (float)linkedPoint.y);
                }
            }
        }

        public void CloseBarrier()
        {
            if (_barrier != null)
                _barrier.Close();
        }

        public void OpenBarrier(float closeDelay)
        {
            if (_barrier != null)
                _barrier.Open(closeDelay);
        }

        /// <summary>
        /// Needs a loaded location. If it holds no component of type T, nothing is cached and the
        /// final dictionary read throws KeyNotFoundException.
        /// </summary>
        public TransportPath GetTransportPath<T>() where T : TransportPath
        {
            if (_pathes == null)
                _pathes = new Dictionary<Type, TransportPath>();

            Type pathType = typeof (T);
            if (!_pathes.ContainsKey(pathType))
            {
                // Passing true also finds components on inactive children.
                T path = _location.GetComponentInChildren<T>(true);
                if (path != null)
                    _pathes.Add(pathType, path);
            }

            return _pathes[pathType];
        }

        private void LoadLocation(string locationPrefabId)
        {
            // Cleared first so callers see the location as not ready until LocationLoaded
            // finishes.
            Loaded = false;
            LevelData = null;
            _locationRes = ResourceStorage.Instance.Get<GameObject>(locationPrefabId);
            _locationRes.GetAsset(LocationLoaded);
        }

        private void LocationLoaded(UnityEngine.Object prefab)
        {
            if (prefab == null)
                throw new Exception("Can't load location prefab");

            // The old instance is destroyed only once the new prefab has arrived, so the previous
            // location stays visible during loading.
            if(_location != null)
                RemoveCurrentLocation();

            _location = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            if (_location == null)
                throw new Exception("Can't instantiate location prefab");

            GameObjectManager.Instance.MoveToParent(GoType.Location, _location.transform);
            _grid = _location.GetComponentInChildren<Grid>(true);

            Bounds buildLocationBounds = _model.GetBuildLocationBounds();
            if (_grid != null)
            {
                _grid.SetBounds(buildLocationBounds);
                // The grid starts hidden; SetLocationMode shows it in Buying or Moving mode.
                _grid.Show(false);
            }
            _barrier = _location.GetComponentInChildren<Barrier>();
            _lightmapSettings = _location.GetComponent<SetLightmapPerPrefab>();
            _lightmapSettings.Initialize();
            LevelData = _location.GetComponent<LevelData>();
            LevelData.Initialize();
            CameraManager.Instance.SetFogData(LevelData);
            CameraManager.Instance.GetCamera(CameraType.LocalIsland).SetStartLookPoint(buildLocationBounds.center);
            LevelEventHandler = _location.GetComponentInChildren<LevelEventHandler>();
            // Runs after LevelData is set, because SportingBoat reads it through LevelData.
            if(SportingBoat != null)
                SportingBoat.Init(_guiManger);
            UpdateLockedArea();
            // Set last, just before the event, so listeners see a fully set up location.
            Loaded = true;
            if (LevelLoadDone != null)
                LevelLoadDone();
        }

        public void Dispose()
        {
            RemoveCurrentLocation();
            // Unsubscribing stops later model changes from loading a new prefab into a disposed
            // view.
            _model.LocationChanged -= LocationChanged;
            _lightmapSettings = null;
            LevelData = null;


            LevelLoadDone = null;

            if (_locationRes != null)
                _locationRes.Dispose();

            if (_pathes != null)
                _pathes = null;
        }
        
        private void RemoveCurrentLocation()
        {
            UnityEngine.Object.Destroy(_location);
            _location = null;
        }
        
        public void SetEnabled(bool enabled)
        {
            // Repeated calls with the same value are ignored, so obstacles are toggled only on a
            // real change.
            if (_isEnabled == enabled)
                return;

            _isEnabled = enabled;
            if(_location != null)
                _location.SetActive(enabled);

            // Obstacles are toggled even when no location is loaded.
            GameObjectManager.Instance.SetEnabled(GoType.Obstacles, enabled);
        }
    }
}
