/*
 * Tutorial helper that acts on map items and waits for player events on the map. Start actions
 * select an item, or switch its arrow and highlight on or off. Each accepts either a numeric item
 * id or a def id that is looked up in the map model. Skip actions wait for a tap anywhere, a tap
 * near a ground point, a tap on a given item, or an item becoming available, and then call
 * FireSkipAction. Pending waits live in the fields, and ClearSkipEvents unhooks every one of them.
 */
using System;
using System.Globalization;
using System.Linq;
using Rambo.Models;
using Rambo.Views;
using Rambo.Views.Common;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Rambo.Tutorial.Helpers
{
    public class MapHelper : BaseHelper
    {
        #region Fields

        /// <summary>
        /// Receives TapHandler while a tap skip is pending.
        /// </summary>
        private readonly TapProvider _tapProvider;
        /// <summary>
        /// Item view whose ObjectSelected event is subscribed during an ObjectTap wait; null when
        /// no such wait is active.
        /// </summary>
        private IMapItemView _view;
        /// <summary>
        /// True while TapHandler is registered with _tapProvider, so ClearSkipEvents knows whether
        /// the provider's action must be cleared.
        /// </summary>
        private bool _useTapHandler;
        /// <summary>
        /// Def id that ObjectAvailable is waiting on; null when no availability wait is pending.
        /// </summary>
        private String _awatingObjectAvailable;
        /// <summary>
        /// Destroyed item model whose DamageStateChanged is subscribed, kept so the handler can be
        /// removed later.
        /// </summary>
        private IMapItemModel _awatingMapItem;
        /// <summary>
        /// Item id that ObjectTap waits for when its view has not been created yet.
        /// </summary>
        private int _awaitingTapItemId;

        #endregion

        #region Constructor

        public MapHelper(DataCenter dataCenter, TapProvider tapProvider)
            : base(dataCenter)
        {
            _tapProvider = tapProvider;
        }

        #endregion

        #region StartActions

        [ActionHandler(TutorStartActionType.SelectObject)]
        protected void SelectObject(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            int id;
            // Value is tried first as a numeric item id, then as a def id: "17" selects item 17,
            // while "tower" uses the first map item whose DefId is "tower". If neither works,
            // nothing happens.
            if (!int.TryParse(value, out id) && !TryGetMapItemId(value, out id))
                return;

            var view = _dataCenter.MapView.GetMapItemView(id);
            // An item with no view is silently skipped.
            if (view != null)
                view.SetSelected();
        }

        [ActionHandler(TutorStartActionType.HiglightObjectOn)]
        protected void HiglightObjectOn(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            int id;
            if (!int.TryParse(value, out id) && !TryGetMapItemId(value, out id))
                return;

            // Arrow and highlight are switched together, and HiglightObjectOff reverses both.
            _dataCenter.MapView.ShowMapItemArrow(id);
            _dataCenter.MapView.HighlightMapItem(id, true);
        }

        [ActionHandler(TutorStartActionType.HiglightObjectOff)]
        protected void HiglightObjectOff(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            int id;
            if (!int.TryParse(value, out id) && !TryGetMapItemId(value, out id))
                return;

            _dataCenter.MapView.HideMapItemArrow(id);
            _dataCenter.MapView.HighlightMapItem(id, false);
        }

        #endregion

        #region SkipActions

        [SkipHandler(TutorSkipActionType.AnyTap)]
        protected void AnyTap(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            _useTapHandler = true;
            _tapProvider.SetAction(TapHandler);
        }

        private void TapHandler()
        {
			// Clearing before firing means one tap completes the step only once.
			_useTapHandler = false;
            _tapProvider.ClearAction();
            FireSkipAction();
        }

        [SkipHandler(TutorSkipActionType.GroundTap)]
        protected void GroundTap(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            // Throws if any of "radius", "centerX", "centerY" or "centerZ" is missing. Parsing
            // uses the invariant number format.
            var radius = float.Parse(additionalParams["radius"], CultureInfo.InvariantCulture);
            var center = new Vector3(float.Parse(additionalParams["centerX"], CultureInfo.InvariantCulture), float.Parse(additionalParams["centerY"], CultureInfo.InvariantCulture), float.Parse(additionalParams["centerZ"], CultureInfo.InvariantCulture));

            // Same TapHandler as AnyTap, but the provider also gets the parsed center and radius,
            // for example centerX "1.5", centerY "0", centerZ "-2" give (1.5, 0, -2).
            _useTapHandler = true;
            _tapProvider.SetAction(TapHandler, center, radius);
        }

        private bool TryGetMapItemId(string defId, out int id)
        {
            // If several items share the def id, only the first one returned counts.
            var mapItemModel = _dataCenter.MapModel.GetMapItems().FirstOrDefault(m => m.DefId == defId);
            if (mapItemModel != null)
            {
                id = mapItemModel.ItemId;
                return true;
            }

            // On failure id is -1 and the callers return without acting.
            Debug.LogError("Can't find any map item by value: " + defId);
            id = -1;
            return false;
        }

        [SkipHandler(TutorSkipActionType.ObjectTap)]
        protected void ObjectTap(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            int id;
            if (!int.TryParse(value, out id) && !TryGetMapItemId(value, out id))
                return;

            _view = _dataCenter.MapView.GetMapItemView(id);
            if (_view == null)
            {
                // The view does not exist yet, so the helper waits for the map view to create one
                // with this id.
                _awaitingTapItemId = id;
                _dataCenter.MapView.OnMapItemCreated += MapViewOnTapItemCreated;
                return;
            }
            _view.ObjectSelected += ViewOnObjectSelected;
        }

        private void MapViewOnTapItemCreated(IMapItemView mapItemView)
        {
            // Creation of any other item is ignored, and the subscription stays in place.
            if (mapItemView.Model.ItemId != _awaitingTapItemId)
                return;

            _dataCenter.MapView.OnMapItemCreated -= MapViewOnTapItemCreated;
            _view = mapItemView;
            _view.ObjectSelected += ViewOnObjectSelected;
        }

        [SkipHandler(TutorSkipActionType.ObjectAvailable)]
        protected void ObjectAvailable(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            // The item counts as available only when its model exists, it is not destroyed, and
            // its view exists. Each unmet condition subscribes one event whose handler reruns this
            // check from the start.
            var mapItem = _dataCenter.MapModel.GetMapItems().FirstOrDefault(m => m.DefId == value);
            if (mapItem == null)
            {
                _awatingObjectAvailable = value;
                _dataCenter.MapModel.MapItemModelCreated += MapModelOnMapItemModelCreated;
                return;
            }

            // A destroyed item waits for any damage-state change. If it is still destroyed on the
            // rerun, it subscribes again.
            if (mapItem.IsDestroyed)
            {
                _awatingObjectAvailable = value;
                _awatingMapItem = mapItem;
                mapItem.DamageStateChanged += MapItemOnDamageStateChanged;
                return;
            }

            var view = _dataCenter.MapView.GetMapItemView(mapItem.ItemId);
            if (view == null)
            {
                _awatingObjectAvailable = value;
                _dataCenter.MapView.OnMapItemCreated += MapViewOnOnMapItemCreated;
            }
            else
            {
                // Already available, so the skip fires immediately.
                FireSkipAction();
            }
        }

        private void MapItemOnDamageStateChanged(int i)
        {
            // The value is copied because ObjectAvailableAwaitingReset sets the field to null. The
            // null additionalParams passed on is never read by ObjectAvailable.
            var value = _awatingObjectAvailable;
            ObjectAvailableAwaitingReset();
            ObjectAvailable(value, null);
        }

        private void MapViewOnOnMapItemCreated(IMapItemView mapItemView)
        {
            if (mapItemView.Model.DefId != _awatingObjectAvailable)
                return;

            var value = _awatingObjectAvailable;
            ObjectAvailableAwaitingReset();
            ObjectAvailable(value, null);
        }

        private void MapModelOnMapItemModelCreated(IMapItemModel mapItemModel, bool b)
        {
            if (mapItemModel.DefId != _awatingObjectAvailable)
                return;

            var value = _awatingObjectAvailable;
            ObjectAvailableAwaitingReset();
            ObjectAvailable(value, null);
        }

        /// <summary>
        /// Removes all three availability waits. It is called both after one of them triggers and
        /// from ClearSkipEvents.
        /// </summary>
        private void ObjectAvailableAwaitingReset()
        {
            _dataCenter.MapModel.MapItemModelCreated -= MapModelOnMapItemModelCreated;
            _dataCenter.MapView.OnMapItemCreated -= MapViewOnOnMapItemCreated;
            if (_awatingMapItem != null)
            {
                _awatingMapItem.DamageStateChanged -= MapItemOnDamageStateChanged;
                _awatingMapItem = null;
            }

            _awatingObjectAvailable = null;
        }

        private void ViewOnObjectSelected(IMapItemView mapItemView)
        {
            // Unsubscribing before firing means one selection completes the step only once.
            _view.ObjectSelected -= ViewOnObjectSelected;
            _view = null;
            FireSkipAction();
        }

        /// <summary>
        /// Cancels every pending skip wait: the tap action, the item selection, the pending view
        /// creation and the availability waits.
        /// </summary>
        public override void ClearSkipEvents()
        {
            if (_useTapHandler)
            {
                _tapProvider.ClearAction();
                _useTapHandler = false;
            }
            if (_view != null)
            {
                _view.ObjectSelected -= ViewOnObjectSelected;
                _view = null;
            }
            _dataCenter.MapView.OnMapItemCreated -= MapViewOnTapItemCreated;
            ObjectAvailableAwaitingReset();
        }

        #endregion
    }
}
