/*
 * Draws one row of a battle-report carousel and opens a detail popup next to the row when tapped.
 * The owner must call SetEnvironment first, because Init reads the shared logic it stores. Init
 * then fills the row from a report through a LogEventType, which supplies the label, icons, colour
 * key and popup prefab. OnTap toggles the popup: it closes it through Unselect, or it picks a
 * placement mode and builds the popup through Select and CreateBattleReportInfo. On the global map
 * it also pans the camera so the report's map item sits under the popup. The popup reference is
 * the row's selection state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Rambo.Gui.Controllers.Clans;
using Rambo.Common;
using Rambo.Battle.Initialization;
using Rambo.Server;
using Rambo.Utils;
using Elravan.Server;
using Elravan.Resources;
using System.IO;
using Rambo.Gui.Canvases;
using Rambo.Gui.Data;
using Rambo.GlobalMap;
using Rambo.Views.Behaviours;
using Rambo.Models;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.BattleReports
{
    public class BattleReportCell : MonoBehaviour, ICarouselItem<lanvetor.rambo.gameData.BattleReport>
    {
        /// <summary>
        /// Duration passed to MoveCameraAnimated when OnTap pans the map to the report's item.
        /// </summary>
        const float _mapScrollDuration = .1f;

        /// <summary>
        /// Popup placement. PointAtPanel puts the popup just right of this row. PointAtMapItem
        /// centres it horizontally in the container above the map. The popup gets the mode in its
        /// Init.
        /// </summary>
        public enum CreateInfoMode
        {
            PointAtPanel,
            PointAtMapItem
        }

        [SerializeField]
        Sprite _backUnselected;

        [SerializeField]
        Sprite _backSelected;

        [SerializeField]
        Sprite _timeBackUnselected;

        [SerializeField]
        Sprite _timeBackSelected;

        [SerializeField]
        Sprite _arrowUnselected;

        [SerializeField]
        Sprite _arrowSelected;

        [SerializeField]
        Image _back;

        [SerializeField]
        Image _icon;

        [SerializeField]
        Image _subIcon;

        [SerializeField]
        Text _text;

        [SerializeField]
        Image _timeBack;

        [SerializeField]
        Text _timeText;

        [SerializeField]
        Image _arrow;

        [SerializeField]
        SpritesMap _spritesMap;

        [SerializeField]
        ColorsMap _colorsMap;

        GuiManager _guiManager;
        lanvetor.rambo.gameData.BattleReport _battleReport;

        ISharedLogic _sharedLogic;
        DataCenter _dataCenter;

        GameObject _battleReportInfoContainer;
        BattleReportsPanel _battleReportsPanel;
        TouchOutsideHandler _touchOutsideHandler;
        /// <summary>
        /// Popup created by CreateBattleReportInfo. It is non-null exactly while this row is
        /// selected, and Unselect clears it after destroying its GameObject.
        /// </summary>
        BattleReportInfoBase _battleReportInfo;

        LogEventType _logEventType;

        /// <summary>
        /// Set in OnTap before Select. CreateBattleReportInfo and the rest of OnTap read it.
        /// </summary>
        CreateInfoMode _createInfoMode;

        public lanvetor.rambo.gameData.BattleReport Data
        {
            get
            {
                return _battleReport;
            }
        }

        public RectTransform Rect
        {
            get
            {
                return this.RectTransform();
            }
        }

        /// <summary>
        /// Stores collaborators. This must run before Init, which uses the shared logic, and before
        /// any tap, which uses the container and the panel.
        /// </summary>
        public void SetEnvironment(GuiManager guiManager, ISharedLogic sharedLogic, DataCenter dataCenter, GameObject battleReportInfoContainer, BattleReportsPanel battleReportsPanel, TouchOutsideHandler touchOutsideHandler)
        {
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _battleReportInfoContainer = battleReportInfoContainer;
            _battleReportsPanel = battleReportsPanel;
            _touchOutsideHandler = touchOutsideHandler;
        }

        public void Init(lanvetor.rambo.gameData.BattleReport battleReport)
        {
            _battleReport = battleReport;
            _logEventType = LogEventType.Create(battleReport, _sharedLogic);

            // This runs after _logEventType is assigned because Unselect reads its colour key. It
            // is forced because a fresh row has no popup, and an unforced call would return
            // without setting the unselected look.
            Unselect(true);
            _text.text = Elravan.Locale.Locale.TryGet(_logEventType.Label);
            // The report's time is subtracted from the current time and formatted. This is
            // computed only here, so the age shown is the age at fill time.
            _timeText.text = Converter.MsToFormatedStringShort((long)(_sharedLogic.TimeProvider.GetTime() - _battleReport.time));

            _icon.sprite = _spritesMap.GetSprite(_logEventType.IconKey);
            var subIconKey = _logEventType.SubIconKey;
            if (subIconKey != null)
            {
                _subIcon.sprite = _spritesMap.GetSprite(subIconKey);
                _subIcon.enabled = true;
            }
            else
            {
                // The sub icon is hidden here and shown again above when a reused cell's next
                // report has one.
                _subIcon.enabled = false;
            }
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Empty. The one-argument Destroy call in Unselect binds to Unity's Object.Destroy,
        /// because this overload takes no arguments.
        /// </summary>
        public void Destroy()
        {
        }

        /// <summary>
        /// Without force, this does nothing when no popup exists. The label colour comes from the
        /// event's colour key, and Select never changes it, so the label keeps that colour in both
        /// states.
        /// </summary>
        public void Unselect(bool force = false)
        {
            if (_battleReportInfo == null && !force)
            {
                return;
            }

            _back.sprite = _backUnselected;
            _text.color = _colorsMap[_logEventType.Color];
            _timeBack.sprite = _timeBackUnselected;
            _timeText.color = _colorsMap.GetColor("time_unselected"); ;
            _arrow.sprite = _arrowUnselected;

            if (_battleReportInfo != null)
            {
                Destroy(_battleReportInfo.gameObject);
                _battleReportInfo = null;
            }
        }

        /// <summary>
        /// The early return stops a second call from creating a duplicate popup. Otherwise the
        /// panel is notified first, then the sprites switch and the popup is built.
        /// </summary>
        void Select()
        {
            if(_battleReportInfo != null)
            {
                return;
            }

            _battleReportsPanel.Select(this);

            _back.sprite = _backSelected;
            _timeBack.sprite = _timeBackSelected;
            _timeText.color = _colorsMap.GetColor("time_selected");
            _arrow.sprite = _arrowSelected;

            CreateBattleReportInfo();
        }

        void CreateBattleReportInfo()
        {
            // The event type supplies the prefab key, which decides which BattleReportInfoBase
            // subclass is instantiated.
            var prefabAsset = ResourceStorage.Instance.Get<GameObject>(_logEventType.ReportInfoPrefab).Asset;
            _battleReportInfo = prefabAsset.InstantiateInParent<BattleReportInfoBase>(_battleReportInfoContainer.transform);

            var cell = (RectTransform)transform;
            var reportInfoRt = (RectTransform)_battleReportInfo.transform;
            var container = (RectTransform)_battleReportInfoContainer.transform;

            if (_createInfoMode == CreateInfoMode.PointAtPanel)
            {
                // A left-middle pivot puts the popup's left edge, at its vertical centre, on the
                // anchored point.
                reportInfoRt.pivot = new Vector2(0, 0.5f);
                var canvasBase = _battleReportInfoContainer.GetComponentInParent<CanvasBase>();
                var array = new Vector3[4];
                // Corner 3 is the row's bottom-right. It becomes a viewport fraction scaled by the
                // canvas size, then shifts 10 right and up by half the row height. Viewport (0.3,
                // 0.5) on a 1920x1080 canvas with an 80-unit row gives (586, 580).
                cell.GetWorldCorners(array);
                var cellV = (Vector2)CameraManager.Instance.UiCamera.WorldToViewportPoint(array[3]);
                cellV.Scale(canvasBase.CanvasRect.size);
                reportInfoRt.anchoredPosition = new Vector2(cellV.x + 10, cellV.y + cell.sizeDelta.y / 2f);
                _battleReportInfo.FitToScreen();
            }
            else if (_createInfoMode == CreateInfoMode.PointAtMapItem)
            {
                // Bottom-centre pivot, centred horizontally. The height works out to
                // (containerHeight - popupHeight)/2 + 100: a 1080 container and a 400 popup give
                // 680 - (340 - 100) = 440.
                reportInfoRt.pivot = new Vector2(0.5f, 0f);
                var width = container.rect.width / 2f;
                var height = container.rect.height - reportInfoRt.sizeDelta.y;
                var indent = 100f;
                height -= height / 2f - indent;
                reportInfoRt.anchoredPosition = new Vector2(width, height);
            }

            _battleReportInfo.Init(_guiManager, _battleReport, _sharedLogic, _dataCenter, _touchOutsideHandler, _createInfoMode);
        }

        /// <summary>
        /// The panel first fits the row to the screen. A tap on a row whose popup is open closes
        /// the popup and stops there.
        /// </summary>
        public void OnTap()
        {
            _battleReportsPanel.FitCellToScreen(this);

            if (_battleReportInfo != null)
            {
                Unselect();
                return;
            }

            _createInfoMode = CreateInfoMode.PointAtPanel;
            GlobalMapItemView mapItemView = null;
            if (GameStateManager.GameState.IsGlobalMap)
            {
                // The cell is resolved in this order: the report's target cell, then the cell of
                // its target map, then the home cell. If there is no view item for it, placement
                // stays PointAtPanel.
                var cellId = _battleReport.targetCellId ?? _sharedLogic.Queries.GetCellIdByMapId(_battleReport.targetMapId)
                             ?? _dataCenter.GlobalMapView.GetHomeViewCellId();
                mapItemView = _dataCenter.GlobalMapView.GetItem(cellId);
                if (mapItemView != null)
                {
                    _createInfoMode = CreateInfoMode.PointAtMapItem;
                }
            }

            Select();

            if (_createInfoMode == CreateInfoMode.PointAtMapItem)
            {
                var canvas = _battleReportInfoContainer.GetComponentInParent<CanvasBase>();
                var reportContainer = (RectTransform)_battleReportInfo.transform;

                // The pivot is at the bottom, so y plus the height is the popup's top. Any excess
                // over the canvas height moves the popup down: y 440, height 700 and canvas 1080
                // give a move of 60, so y becomes 380.
                var yDelta = reportContainer.anchoredPosition.y + reportContainer.sizeDelta.y - canvas.CanvasRect.size.y;
                if (yDelta > 0)
                {
                    reportContainer.anchoredPosition -= new Vector2(0f, yDelta);
                }

                var mapPos = mapItemView.transform.position + mapItemView.ViewData.TopGuiAnchor;

                // Ground points under the screen centre and under the popup's bottom-edge midpoint
                // (corners 0 and 3) are cast. The .Value calls need both casts to hit ground.
                var screen = new Vector2(Screen.width/2f, Screen.height/2f);
                var mapCursorPosition = CameraManager.Instance.GetGroundCollision(screen).Value;

                var corners = new Vector3[4];
                reportContainer.GetWorldCorners(corners);

                var reportCursorCanvas = CameraManager.Instance.GetCanvasPosition(CameraManager.Instance.UiCamera,
                    Vector3.Lerp(corners[0], corners[3], 0.5f));
                var reportCursorPosition = CameraManager.Instance.GetGroundCollision(reportCursorCanvas).Value;
            
                // The target is shifted by the offset between the two ground points. If the camera
                // centres on the point it is given, the item then lands under the popup's bottom
                // edge.
                var translation = reportCursorPosition - mapCursorPosition;

                mapPos -= translation;
                CameraManager.Instance.MoveCameraAnimated(mapPos, _mapScrollDuration);
            }
        }
    }
}
