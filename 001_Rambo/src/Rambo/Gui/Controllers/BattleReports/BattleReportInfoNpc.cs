/*
 * Fills the battle report popup for an attack on an NPC cell, showing the lost rating, the current
 * attack cost on the attack button, and scouting and attack actions aimed at the report's target
 * cell. The attack cost label is refreshed each time the player's level changes, through a
 * subscription that OnDestroy removes. When the report records a successful revenge, the attack
 * controls give way to a takeover notice, and sharing is shown if a battle id exists.
 */
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui;
using Rambo.Mellano.Events;
using Rambo.Social;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Behaviours;
using lanvetor.rambo.gameData;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportInfoNpc : BattleReportInfoBase {
        // ReSharper disable InconsistentNaming
        #pragma warning disable 649
        [SerializeField] private Text _ratingLost;
        [SerializeField] private Text _attackPriceButtonText;
        [SerializeField] private GameObject _previewButton;
        [SerializeField] private GameObject _attackButton;
        [SerializeField] private FacebookButton _shareButton;
        [SerializeField] private GameObject _arrowLeft;
        [SerializeField] private GameObject _arrowDown;
        [SerializeField] private Text _takeoverNotice;
        #pragma warning restore 649
        // ReSharper restore InconsistentNaming

        public override void Init(GuiManager guiManager, BattleReport battleReport, SharedLogic.ISharedLogic sharedLogic,
            DataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode) {

            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            _ratingLost.text = _battleReport.lostRating.ToString();
            // The share handler is wired up here, but the button itself is only activated in the
            // successful-revenge branch below.
            _shareButton.InitShare(sharedLogic, new Social.SocialButtonClickHandlers.FacebookShareHandler (TryPost, null));

            // Called once directly so the label is right before the first level change arrives.
            OnPlayerLevelChanged(_dataCenter.PlayerModel.Level);
            _dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

            if(_mode == BattleReportCell.CreateInfoMode.PointAtMapItem) {
                _arrowDown.SetActive(true);
            } else {
                _arrowLeft.SetActive(true);
            }

            // successfullRevenge must compare equal to true; any other value leaves the attack,
            // preview and price controls as they are.
            if (_battleReport.successfullRevenge == true)
            {
                _attackPriceButtonText.gameObject.SetActive(false);
                _previewButton.SetActive(false);
                _attackButton.SetActive(false);
                _takeoverNotice.gameObject.SetActive(true);
                _takeoverNotice.text = Elravan.Locale.Locale.TryGet("npc_takeovered");
                // Sharing needs a battle id; the explicit-shown event is then sent at most once
                // per report id per session.
                if (_battleReport.battleId != null)
                {
                    _shareButton.gameObject.SetActive(true);
                    SendExplicitShownEvent();
                }
            }
        }

        /// <summary>
        /// Looks up the open cell by id and prefers its player map, falling back to the NPC map
        /// when playerMapId is null.
        /// </summary>
        private string GetTargetMapId(string cellId) {
            var cell = _sharedLogic.Data.self.globalMap.openCells[cellId];
            return cell.playerMapId ?? cell.npcMapId;
        }

        public void OnScouting() {
            GameStateManager.MapCellPreview(_battleReport.targetCellId, GetTargetMapId(_battleReport.targetCellId));
        }

        public void OnAttack() {
            GameStateManager.StartCellBattle(_battleReport.targetCellId, GetTargetMapId(_battleReport.targetCellId));
        }

        /// <summary>
        /// With isNpc set, BattleReportPosting uses the npc share reason and the default_npc_attack
        /// code whatever the other flags are.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = true;
            isAttack = true;
            isRevenge = false;
            isMine = false;
        }

        /// <summary>
        /// The level argument is not read; the cost is taken from PlayerModel.AttackCost at the
        /// time of the event.
        /// </summary>
        private void OnPlayerLevelChanged(int level) {
            _attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
        }

        /// <summary>
        /// Unsubscribing stops the player model from calling back into a destroyed popup.
        /// </summary>
        protected override void OnDestroy() {
            _shareButton.Dispose();
            _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
            base.OnDestroy();
        }
    }
}
