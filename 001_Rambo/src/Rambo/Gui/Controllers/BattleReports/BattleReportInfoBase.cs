/*
 * Shared base for the battle report popups: Init stores the GUI, game-logic and data services,
 * asks the subclass for four flags describing the report, builds a BattleReportPosting from them,
 * and registers the popup as a host of the touch-outside handler, which OnDestroy undoes.
 * Subclasses call base.Init before their own setup and use TryPost and SendExplicitShownEvent for
 * sharing. FitToScreen shifts the inner content vertically so the popup stays inside its parent.
 */
using System.Collections.Generic;
using Rambo.Mellano.Events;
using Rambo.Social;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Gui.Controllers.BattleReports
{
    public abstract class BattleReportInfoBase : MonoBehaviour {
        // ReSharper disable InconsistentNaming
        #pragma warning disable 649
        [SerializeField] protected GameObject _content;
        #pragma warning restore 649
        // ReSharper restore InconsistentNaming

        protected GuiManager _guiManager;
        protected lanvetor.rambo.gameData.BattleReport _battleReport;
        protected SharedLogic.ISharedLogic _sharedLogic;
        protected DataCenter _dataCenter;
        protected TouchOutsideHandler _touchOutsideHandler;
        protected BattleReportCell.CreateInfoMode _mode;
        protected BattleReportPosting _postingProvider;
        /// <summary>
        /// Static, so it is shared by every popup: a report id recorded here suppresses the
        /// explicit-shown event for any later popup of that report for as long as the process runs.
        /// </summary>
        private static Dictionary<int, bool> _tooltipsShownThisSession = new Dictionary<int, bool>();

        /// <summary>
        /// Uses the handler stored by Init, so it expects Init to have run.
        /// </summary>
        protected virtual void OnDestroy() {
            _touchOutsideHandler.RemoveHost(gameObject);
        }

        public virtual void Init(GuiManager guiManager, lanvetor.rambo.gameData.BattleReport battleReport, SharedLogic.ISharedLogic sharedLogic, DataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode) {
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _battleReport = battleReport;
            _dataCenter = dataCenter;
            _touchOutsideHandler = touchOutsideHandler;
            _mode = mode;

            bool isNpc, isAttack, isRevenge, isMine;
            // Called after the fields above are set, so overrides can read _battleReport and
            // _sharedLogic; it runs before the subclass's own Init body continues.
            InitBattleReportPosting(out isNpc, out isAttack, out isRevenge, out isMine);

            _postingProvider = new BattleReportPosting(_sharedLogic, _guiManager, _battleReport, isNpc, isAttack,
                isRevenge, isMine);

            _touchOutsideHandler.AddHost(gameObject);
        }

        protected abstract void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine);

        /// <summary>
        /// Does nothing until Init has created the provider.
        /// </summary>
        protected void TryPost() {
            if (_postingProvider != null) {
                _postingProvider.TryPost();
            }
        }

        protected void SendExplicitShownEvent()
        {
            // Requires the report to have an id.
            var id = _battleReport.id.Value;
            bool isNew = !_tooltipsShownThisSession.ContainsKey(id);
            _tooltipsShownThisSession[id] = true;
            if(isNew)
            {
                ExplicitShownEvent.Send(_postingProvider.ExplicitData);
            }
        }

        public void FitToScreen() {
            var root = (RectTransform) transform;
            var parent = (RectTransform) root.parent;
            var rectTransform = (RectTransform) _content.transform;

            // infoTop is the anchored y minus half the height. If it is positive and the parent
            // height minus (height + infoTop) is negative, the content moves by that negative
            // amount: y 300, height 200 and parent 350 give infoTop 200 and a shift of -50.
            // Otherwise the content moves by -infoTop, so y 50 and height 200 give +50. Shifts add
            // to the content's current position.
            var infoTop = root.anchoredPosition.y - root.sizeDelta.y / 2;
            if (infoTop > 0) {
                var canvasBottom = parent.rect.height - (root.sizeDelta.y + infoTop);

                if (canvasBottom < 0) {
                    rectTransform.anchoredPosition += new Vector2(0, canvasBottom);
                }

            } else {
                rectTransform.anchoredPosition += new Vector2(0, -infoTop);
            }
        }
    }
}
