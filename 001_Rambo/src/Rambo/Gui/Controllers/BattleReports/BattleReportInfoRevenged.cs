/*
 * Fills the popup for a report whose revenge succeeded, showing the enemy's level, rating and name
 * and a share button. Init rejects any report whose successfullRevenge is not true, and its
 * posting flags mark the share as a revenge.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui;
using Rambo.Mellano.Events;
using Rambo.Social;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.gameData;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportInfoRevenged : BattleReportInfoBase {
        // ReSharper disable InconsistentNaming
        #pragma warning disable 649
        [SerializeField] private FacebookButton _shareButton;
        [SerializeField] private GameObject _arrowLeft;
        [SerializeField] private GameObject _arrowDown;
        [SerializeField] private Text _enemyLevel;
        [SerializeField] private Text _enemyRating;
        [SerializeField] private Text _enemyName;
        #pragma warning restore 649
        // ReSharper restore InconsistentNaming

        public override void Init(GuiManager guiManager, BattleReport battleReport, SharedLogic.ISharedLogic sharedLogic,
            DataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode) {

            // The mode argument is replaced by PointAtPanel, so _mode is never PointAtMapItem here
            // and the arrow check below shows the left arrow.
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, BattleReportCell.CreateInfoMode.PointAtPanel);

            // A flag that is not true throws; by then base.Init has already registered the popup
            // with the touch-outside handler.
            if (_battleReport.successfullRevenge != true)
            {
                throw new System.Exception("Revenge report must only be created when (successfullRevenge == true)");
            }
            
            if(_mode == BattleReportCell.CreateInfoMode.PointAtMapItem) {
                _arrowDown.SetActive(true);
            } else {
                _arrowLeft.SetActive(true);
            }

            _shareButton.InitShare(sharedLogic, new Social.SocialButtonClickHandlers.FacebookShareHandler (TryPost, null));

            // Level is shown as stored, without adding one.
            _enemyLevel.text = _battleReport.aggressorLevel.ToString();
            _enemyRating.text = _battleReport.aggressorRating.ToString();
            _enemyName.text = _battleReport.aggressorName;
            // Sharing, and the once-per-report explicit-shown event, need a battle id.
            if (_battleReport.battleId != null)
            {
                _shareButton.gameObject.SetActive(true);
                SendExplicitShownEvent();
            }
        }

        /// <summary>
        /// isNpc false and isRevenge true give the revenge share reason and the default_attack post
        /// code.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = false;
            isAttack = true;
            isRevenge = true;
            isMine = false;
        }

        protected override void OnDestroy() {
            _shareButton.Dispose();
            base.OnDestroy();
        }
    }
}
