/*
 * Fills the detail popup for a battle report in which another player attacked, showing the
 * attacker's level, name and rating, the rating and resources lost, a row per squad, and replay,
 * revenge and share controls. Init first hands the report and services to the base class, which
 * builds the sharing helper through this class's InitBattleReportPosting override. Init then sets
 * up the widgets from the report. The replay button starts a LoadReplayRequest. Whichever of its
 * two callbacks fires detaches both handlers and hides the connecting overlay, then either starts
 * the replay or opens the reload dialog.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Server;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Battle.Initialization;
using Rambo.Mellano.Events;
using Rambo.Social;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Behaviours;
using lanvetor.rambo.gameData;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportInfo : BattleReportInfoBase {
        // ReSharper disable InconsistentNaming
#pragma warning disable 649
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _rating;
        [SerializeField] private GameObject _squadReportCellPrefab;
        [SerializeField] private GameObject _squadReportCellContainer;
        [SerializeField] private Text _ratingLost;
        [SerializeField] private Text _lostWood;
        [SerializeField] private Text _lostProduct;
        [SerializeField] private Text _lostBucks;
        [SerializeField] private Text _lostStone;
        [SerializeField] private Text _lostIron;
        [SerializeField] private GameObject _lossesExistsBlock;
        [SerializeField] private GameObject _lossesNoneBlock;
        [SerializeField] private GameObject _lossesShieldProtectionBlock;
        [SerializeField] private GameObject _revengeBlock;
        [SerializeField] private GameObject _replayButton;
        [SerializeField] private FacebookButton _shareButton;
        [SerializeField] private GameObject _arrowLeft;
        [SerializeField] private GameObject _arrowDown;
#pragma warning restore 649
        // ReSharper restore InconsistentNaming

        private Dictionary<string, Text> _lostResources;

        private BlockingOverlay _blockingOverlay;

        /// <summary>
        /// Init reads this map, so it relies on Awake having already run; the keys must match the
        /// resource names used in the report's lostResources dictionary.
        /// </summary>
        private void Awake() {
            _lostResources = new Dictionary<string, Text> {
                {"product", _lostProduct},
                {"bucks", _lostBucks},
                {"wood", _lostWood},
                {"stone", _lostStone},
                {"iron", _lostIron},
            };
        }

        /// <summary>
        /// Disposes the share button before the base class unregisters this popup from the
        /// touch-outside handler.
        /// </summary>
        protected override void OnDestroy() {
            _shareButton.Dispose();
            base.OnDestroy();
        }

        public override void Init(GuiManager guiManager, BattleReport battleReport, SharedLogic.ISharedLogic sharedLogic,
            DataCenter dataCenter, TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode) {

            // The base call must come first: it stores _battleReport, _sharedLogic and the other
            // fields the lines below read, and builds the posting provider that TryPost and
            // SendExplicitShownEvent use.
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            // Sharing is offered only when the attacker is someone other than the local player and
            // the attack failed; the explicit-shown event for this report is then sent at most
            // once per session.
            if (battleReport.aggressorId != _sharedLogic.Data.self.userId && !battleReport.success) {
                _shareButton.gameObject.SetActive(true);
                _shareButton.InitShare(sharedLogic, new Social.SocialButtonClickHandlers.FacebookShareHandler (TryPost, null));
                SendExplicitShownEvent();
            }

            // Stored levels are shown plus one, so a stored 0 reads as level 1.
            _level.text = (_battleReport.aggressorLevel + 1).ToString();
            _name.text = _battleReport.aggressorName;
            _rating.text = Formatter.SplitNumber(_battleReport.aggressorRating);
            _ratingLost.text = _battleReport.lostRating.ToString();
            _revengeBlock.SetActive(_battleReport.canRevenge);
            // Replay needs a battle id to request, so the button is hidden when there is none.
            _replayButton.SetActive(_battleReport.battleId != null);
            // With any recorded losses, each of the five known resources gets a label: a resource
            // missing from the report shows 0, and report keys outside the five are not shown. For
            // example, lostResources {wood: 1500} gives wood its ClipThousands text and 0 for the
            // other four.
            if(_battleReport.lostResources != null && _battleReport.lostResources.Count > 0)
            {
                _lossesExistsBlock.SetActive(true);
                foreach (var item in _lostResources) {
                    var count = 0;
                    if (_battleReport.lostResources.ContainsKey(item.Key)) {
                        count = _battleReport.lostResources[item.Key];
                    }
                    item.Value.text = Rambo.Utils.Formatter.ClipThousands(count);
                }
            }
            else
            {
                _lossesExistsBlock.SetActive(false);
                // With no losses, the shield notice is chosen only when shieldSave and success
                // both compare equal to true; any other value of either flag falls to the plain
                // no-losses block.
                if (_battleReport.shieldSave == true && _battleReport.success == true)
                {
                    _lossesShieldProtectionBlock.SetActive(true);
                }
                else
                {
                    _lossesNoneBlock.SetActive(true);
                }
 
            }
 
            
            // One SquadReportCell is created under the container for each squad, in the report's
            // order.
            foreach (var squad in _battleReport.squads) {
                var squadInfo = _squadReportCellPrefab.InstantiateInParent<SquadReportCell>(_squadReportCellContainer.transform, false);
                squadInfo.Init(squad, _dataCenter);
            }

            // PointAtMapItem shows the downward arrow; every other mode shows the left one.
            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem) {
                _arrowDown.SetActive(true);
            } else {
                _arrowLeft.SetActive(true);
            }
        }

        /// <summary>
        /// isMine is set when the attacked map differs from the player's primary map; with isNpc
        /// and isRevenge false, BattleReportPosting then uses the mine share reason, and otherwise
        /// player.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = false;
            isAttack = false;
            isRevenge = false;
            isMine = _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap;
        }

        /// <summary>
        /// The connecting overlay stays up until OnReplayLoaded or OnError hides it.
        /// </summary>
        public void OnReplayClicked() {
            _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);
            var loadReplayRequest = new LoadReplayRequest(_battleReport.battleId);
            loadReplayRequest.Complete += OnReplayLoaded;
            loadReplayRequest.Error += OnError;
            loadReplayRequest.Start();
        }

        public void OnPreviewClicked() {
            GameStateManager.MapBattleReportPreview(_battleReport.id.Value, _battleReport.aggressorMapId);
        }

        /// <summary>
        /// Both handlers are detached before anything else so the finished request keeps no
        /// reference to this popup.
        /// </summary>
        private void OnReplayLoaded(HttpRequest request) {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if(_blockingOverlay != null) {
                BlockingOverlay.Hide(_guiManager, false);
            }
            _blockingOverlay = null;

            IReplayDataProvider replayDataProvider;
            // Only a null dialog leads to WatchReplay, using the provider filled by this call.
            var dialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out replayDataProvider);
            if (dialog == null) {
                GameStateManager.WatchReplay(_battleReport, replayDataProvider);
            }
        }

        private void OnError(HttpRequest request) {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if(_blockingOverlay != null) {
                BlockingOverlay.Hide(_guiManager, false);
            }
            _blockingOverlay = null;
            // Wraps the request's own error code under ReplayError for the reload dialog.
            GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode));
        }
    }
}
