using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// The canvas of the popups and labels that follow map items: one pair of containers (shown
    /// for a while, and kept) for each map, the location, the world map and the clan map. Only the
    /// kept labels of the map now shown are visible, and those of the location only in its normal
    /// mode.
    /// </summary>
    public class DynamicCanvas : CanvasBase<DynamicCanvas>
    {
        [SerializeField] private RectTransform _temporaryContainer;
        [SerializeField] private RectTransform _persistentContainer;
        [SerializeField] private RectTransform _globalTemporaryContainer;
        [SerializeField] private RectTransform _globalPersistentContainer;
        [SerializeField] private RectTransform _clanGlobalTemporaryContainer;
        [SerializeField] private RectTransform _clanGlobalPersistentContainer;

        private DataCenter _dataCenter;

        public RectTransform TemporaryContainer { get { return _temporaryContainer; } }
        public RectTransform PersistentContainer { get { return _persistentContainer; } }
        public RectTransform GlobalTemporaryContainer { get { return _globalTemporaryContainer; } }
        public RectTransform GlobalPersistentContainer { get { return _globalPersistentContainer; } }
        public RectTransform ClanGlobalTemporaryContainer { get { return _clanGlobalTemporaryContainer; } }
        public RectTransform ClanGlobalPersistentContainer { get { return _clanGlobalPersistentContainer; } }

        public void Init(DataCenter dataCenter)
        {
            _dataCenter = dataCenter;
            _dataCenter.LocationView.LocationModeChanged += OnLocationModeChanged;
            UpdatePersistent(_dataCenter.LocationView.LocationMode);
        }

        public void UpdatePersistent(LocationMode mode)
        {
            var state = GameStateManager.GameState;
            var onLocation = state != null && !state.IsGlobalMap && !state.IsClanGlobalMap;

            _persistentContainer.gameObject.SetActive(onLocation && mode == LocationMode.Normal);
            _globalPersistentContainer.gameObject.SetActive(state != null && state.IsGlobalMap);
            _clanGlobalPersistentContainer.gameObject.SetActive(state != null && state.IsClanGlobalMap);
        }

        private void OnLocationModeChanged(LocationMode mode, Vector3 centerPoint)
        {
            UpdatePersistent(mode);
        }

        protected override void OnDestroy()
        {
            if (_dataCenter != null)
            {
                _dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
            }
            base.OnDestroy();
        }
    }
}
