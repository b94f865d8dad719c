/*
 * Moves and zooms the camera for tutorial steps. Each move handler first finds a world position,
 * using a battle map item id or definition id, explicit coordinates, a reflected position method,
 * a global map item or a global map cell. It then passes that position to
 * CameraManager.Instance.MoveCameraAnimated. The shared Try helpers read optional cameraX,
 * cameraY, cameraZoom and cameraMoveDuration entries with the invariant culture, and they log an
 * error when a present value fails to parse. A parsed zoom is applied through SetZoom before the
 * move starts, and the duration falls back to a fixed default.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Common;
using Elravan.SharedLogic;
using rambo.battle;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.gameData;
using UnityEngine;
using Rambo.Common;

namespace Rambo.Tutorial.Helpers
{
    public partial class CameraHelper : BaseHelper
    {
        /// <summary>
        /// Keys looked up in additionalParams; their values must use '.' as decimal separator
        /// because parsing uses the invariant culture.
        /// </summary>
        private const string _cameraXKey = "cameraX";
        private const string _cameraYKey = "cameraY";
        private const string _cameraZoomKey = "cameraZoom";
        private const string _cameraMoveDurationKey = "cameraMoveDuration";

        /// <summary>
        /// Duration used whenever cameraMoveDuration is absent or cannot be parsed.
        /// </summary>
        private const float _cameraMoveDuration = 0.12f;

        private ISharedLogic _logic;

        public CameraHelper(DataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
        {
            _logic = logic;
        }

        [ActionHandler(TutorStartActionType.MoveCameraToObject)]
        protected void MoveCameraToObject(string value, Dictionary<string, string> additionalParams)
        {
            int id;
            // A numeric value is taken as the map item id; anything else is taken as a definition
            // id to search for.
            if (!int.TryParse(value, out id))
            {
                // SkipWhile drops entries until the first whose defId equals value, so
                // FirstOrDefault yields that entry in the collection's enumeration order, or a
                // default pair with a null Value when none matches.
                var items = _logic.Data.map.items.SkipWhile(n => n.Value.defId != value);
                var keyValuePair = items.FirstOrDefault();
                if (keyValuePair.Value == null)
                {
                    Debug.LogError("Can't find any map item by value: " + value);
                    return;
                }
                // The lazy query is enumerated again here and yields the same first match while
                // the items are unchanged.
                id = items.FirstOrDefault().Value.itemId;
            }
            // The item's map coords x and y land on world X and Z at ground height.
            Vector3 v = new Vector3(_logic.Data.map.items[id].coords.x, 0,
                                    _logic.Data.map.items[id].coords.y);

            float zoom;
            if (TryExtractZoom(additionalParams, out zoom))
            {
                CameraManager.Instance.SetZoom(zoom);
            }

            float moveDuration;
            if (!TryExtractMoveDuration(additionalParams, out moveDuration))
            {
                moveDuration = _cameraMoveDuration;
            }

            Vector3 offset;
            // Here cameraX and cameraY act as an offset from the item. Example: an item at (10, 4)
            // with cameraX "1" and cameraY "2" targets (11, 0, 6).
            if (TryExtractCoords(additionalParams, out offset))
            {
                v += offset;
            }

            CameraManager.Instance.MoveCameraAnimated(v, moveDuration);
        }

        [ActionHandler(TutorStartActionType.MoveCameraToCoords)]
        protected void MoveCameraToCoords(string value, Dictionary<string, string> additionalParams)
        {
            Vector3 v;
            string methodName;
            // CameraGetPositionMethod names a parameterless non-public instance method of this
            // class, such as GetCenterOfFirstDeployZone; it is invoked by reflection and its
            // result unboxed to Vector3.
            if (additionalParams.ContainsKey("CameraGetPositionMethod"))
            {
                // use method in object as reference for position
                methodName = additionalParams["CameraGetPositionMethod"];
                v = (Vector3)GetType().GetMethod(methodName,
                                                      BindingFlags.Instance | BindingFlags.NonPublic)
                                  .Invoke(this, new object[0]);
            }
            else
            {
                // The return value is not checked: when the coordinates are missing or fail to
                // parse, v is Vector3.zero and the camera moves to the world origin.
                TryExtractCoords(additionalParams, out v);
            }

            float zoom;
            if (TryExtractZoom(additionalParams, out zoom))
            {
                CameraManager.Instance.SetZoom(zoom);
            }

            float moveDuration;
            if (!TryExtractMoveDuration(additionalParams, out moveDuration))
            {
                moveDuration = _cameraMoveDuration;
            }

            CameraManager.Instance.MoveCameraAnimated(v, moveDuration);
        }

        /// <summary>
        /// Returns Vector3.zero unless a battle is running whose event handler is a
        /// BattleVisualizer.
        /// </summary>
        private Vector3 GetCenterOfFirstDeployZone()
        {
            if (State.instance != null)
            {
                Rambo.Battle.BattleVisualizer visualizer = State.instance.eventHandler as Rambo.Battle.BattleVisualizer;
                if (visualizer != null)
                {
                    return visualizer.GetCenterOfFirstDeployZone();
                }
            }
            return Vector3.zero;
        }

        [ActionHandler(TutorStartActionType.MoveCameraToGlobalObject)]
        protected void MoveCameraToGlobalObject(string value, Dictionary<string, string> additionalParams)
        {
            Vector3? v = null;
            string key;

            // LastCapturedCell is a sentinel resolved to a real key, by lastCapturedSellType when
            // that parameter is given and otherwise by the player's tutorialCapturedCellId.
            if (value == LastCapturedCell)
            {
                if (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType"))
                {
                    key = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
                }
                else
                {
                    key = _logic.Data.self.tutorialCapturedCellId;
                }
                // When no key resolves, v stays null; an error is logged and the camera neither
                // zooms nor moves.
                if (key != null)
                {
                    v = _dataCenter.GlobalMapView.GetItemPosition(key);
                }
                else
                {
                    Debug.LogError("cant find LastCapturedObject with type " + (additionalParams != null && additionalParams.ContainsKey("lastCapturedSellType") ? additionalParams["lastCapturedSellType"] : "none"));
                }
            }
            else if(value != LastCapturedCell)
            {
                // Any other value is used directly as a global map item key.
                v = _dataCenter.GlobalMapView.GetItemPosition(value);
            }

            if (v != null)
            {
                float zoom;
                if (TryExtractZoom(additionalParams, out zoom))
                {
                    CameraManager.Instance.SetZoom(zoom);
                }

                float moveDuration;
                if (!TryExtractMoveDuration(additionalParams, out moveDuration))
                {
                    moveDuration = _cameraMoveDuration;
                }

                CameraManager.Instance.MoveCameraAnimated((Vector3)v, moveDuration);
            }
        }

        [ActionHandler(TutorStartActionType.MoveCameraToGlobalCell)]
        protected void MoveCameraToGlobalCell(string value, Dictionary<string, string> additionalParams)
        {
            // LastOpenedCell is replaced by the player's lastOpenedCell from the global map data;
            // if that is null, an error is logged and nothing moves.
            if (value == LastOpenedCell)
            {
                value = _dataCenter.Data.self.globalMap.lastOpenedCell;
                if (value == null)
                {
                    Debug.LogError("Can't find last opened cell");
                    return;
                }
            }
            Vector3 v = _dataCenter.GlobalMapView.GetCellPosition(value);

            float zoom;
            if (TryExtractZoom(additionalParams, out zoom))
            {
                CameraManager.Instance.SetZoom(zoom);
            }

            float moveDuration;
            if (!TryExtractMoveDuration(additionalParams, out moveDuration))
            {
                moveDuration = _cameraMoveDuration;
            }

            CameraManager.Instance.MoveCameraAnimated(v, moveDuration);
        }

        [ActionHandler(TutorStartActionType.LockCamera)]
        protected void LockCamera(string value, Dictionary<string, string> additionalParams)
        {
            bool lockCamera;
            // Anything other than true or false in any letter case leaves the lock unchanged.
            if (bool.TryParse(value, out lockCamera))
            {
                CameraManager.Instance.LockCameraMovement = lockCamera;
            }
        }

        [ActionHandler(TutorStartActionType.ZoomCamera)]
        protected void ZoomCamera(string value, Dictionary<string, string> additionalParams)
        {
            bool zoom;
            float z;
            // value only has to parse as a boolean; true and false both apply the zoom, which
            // comes from cameraZoom and is skipped when that entry is missing or invalid.
            if (bool.TryParse(value, out zoom) && TryExtractZoom(additionalParams, out z))
            {
                CameraManager.Instance.SetZoom(z);
            }
        }

        private bool TryExtractMoveDuration(Dictionary<string, string> additionalParams, out float moveDuration)
        {
            // A missing key returns false silently; a present but unparsable value logs an error
            // and also returns false, with the out value set to zero.
            if (additionalParams != null && additionalParams.ContainsKey(_cameraMoveDurationKey))
            {
                if (float.TryParse(additionalParams[_cameraMoveDurationKey], NumberStyles.Float, CultureInfo.InvariantCulture, out moveDuration))
                {
                    return true;
                }
                Debug.LogError("Can't parse camera move duration value: " + additionalParams[_cameraMoveDurationKey]);
            }
            moveDuration = 0;
            return false;
        }

        /// <summary>
        /// cameraX and cameraY are map coordinates, so they land on the ground plane as world X
        /// and Z. Both must be present and parse; otherwise the out value is zero and false is
        /// returned.
        /// </summary>
        private bool TryExtractCoords(Dictionary<string, string> additionalParams, out Vector3 coords)
        {
            if (additionalParams != null && additionalParams.ContainsKey(_cameraXKey) && additionalParams.ContainsKey(_cameraYKey))
            {
                float x;
                float y;
                // NumberStyles.Float accepts forms such as "-2.5" or "1e3"; if either coordinate
                // fails, both are reported in the error.
                if (float.TryParse(additionalParams[_cameraXKey], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(additionalParams[_cameraYKey], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    coords = new Vector3(x, 0, y);
                    return true;
                }
                Debug.LogError("Can't parse camera coords: " + additionalParams[_cameraXKey] + ", " + additionalParams[_cameraYKey]);
            }
            coords = Vector3.zero;
            return false;
        }

        private bool TryExtractZoom(Dictionary<string, string> additionalParams, out float zoom)
        {
            // Follows the same pattern as TryExtractMoveDuration: an absent key is silent and an
            // unparsable one is logged, and both return false with zero, so callers leave the zoom
            // unchanged.
            if (additionalParams != null && additionalParams.ContainsKey(_cameraZoomKey))
            {
                if (float.TryParse(additionalParams[_cameraZoomKey], NumberStyles.Float, CultureInfo.InvariantCulture, out zoom))
                {
                    return true;
                }
                Debug.LogError("Can't parse camera zoom value: " + additionalParams[_cameraZoomKey]);
            }
            zoom = 0;
            return false;
        }
    }
}
