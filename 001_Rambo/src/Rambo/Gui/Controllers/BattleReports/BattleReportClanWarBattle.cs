/*
 * Fills the detail popup for a clan war battle report. It shows the aggressor's level, name and
 * rating, a revenge block, a replay button, one squad cell per squad, and damage and points stats.
 * Init decides from the player's clan id whether the player's clan attacked, and the title colour
 * and texts follow from that. The replay button starts an HTTP load. Each of its two callbacks
 * unsubscribes both handlers and hides the connecting overlay, then either starts the replay or
 * shows a reload dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rambo.Battle.Initialization;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Utils;
using Elravan.Server;
using lanvetor;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarBattle : BattleReportInfoBase
    {
        [SerializeField]
        Text _level;

        [SerializeField]
        Text _name;

        [SerializeField]
        Text _rating;

        [SerializeField]
        Text _attackedTitle;

        [SerializeField]
        Text _squadsTitle;

        [SerializeField]
        GameObject _squadReportCellPrefab;

        [SerializeField]
        GameObject _squadReportCellContainer;

        [SerializeField]
        GameObject _revengeBlock;

        [SerializeField]
        GameObject _replayButton;

        [SerializeField]
        FacebookButton _shareButton;

        [SerializeField]
        GameObject _arrowLeft;

        [SerializeField]
        GameObject _arrowDown;

        [SerializeField]
        Color _enemyColor;

        [SerializeField]
        Color _owrColor;

        BlockingOverlay _blockingOverlay;

        [SerializeField]
        List<Stat> _stats;

        [SerializeField]
        SpritesMap _spritesMap;

        /// <summary>
        /// Disposes the share button before the base cleanup runs.
        /// </summary>
        protected override void OnDestroy()
        {
            _shareButton.Dispose();
            base.OnDestroy();
        }

        public override void Init(GuiManager guiManager, lanvetor.rambo.gameData.BattleReport battleReport, ISharedLogic sharedLogic, DataCenter dataCenter, Views.Behaviours.TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);


            // True when the player's clan is the aggressor. It decides the name shown, the title
            // colour and the squads title.
            var isAttack = _battleReport.aggressorClanId == _sharedLogic.Clan.id;

            // Shown one higher than stored: an aggressorLevel of 4 displays as 5.
            _level.text = (_battleReport.aggressorLevel + 1).ToString();
            // Carrier reports always name the aggressor. Base reports name the aggressor when the
            // player attacked and the victim otherwise. Any other type leaves the prefab text.
            if (_battleReport.type == "clanWarBattleCarrier")
            {
                _name.text = _battleReport.aggressorName;
            }
            else if (_battleReport.type == "clanWarBattleBase")
            {
                _name.text = isAttack ? _battleReport.aggressorName : _battleReport.victimName;
            }

            _rating.text = Formatter.SplitNumber(_battleReport.aggressorRating);

            _revengeBlock.SetActive(_battleReport.canRevenge);
            // A replay needs a battle id, so the button is hidden without one.
            _replayButton.SetActive(_battleReport.battleId != null);

            // Each squad adds a new cell under the container, and nothing here removes earlier
            // cells.
            foreach (var squad in _battleReport.squads)
            {
                var cell = _squadReportCellPrefab.InstantiateInParent<SquadReportCell>(_squadReportCellContainer.transform);
                cell.Init(squad, _dataCenter);
            }

            // The down arrow is for a popup above a map item, and the left arrow is for one beside
            // the row.
            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }

            // The stats list needs at least two inspector entries. Missing damage or points show
            // as 0.
            _stats[0].text.text = Elravan.Locale.Locale.TryGet("stat_damage");
            _stats[0].image.sprite = _spritesMap.GetSprite("damage");
            _stats[0].value.text = Formatter.SplitNumber(_battleReport.damage ?? 0);

            _stats[1].text.text = Elravan.Locale.Locale.TryGet("stat_points");
            _stats[1].image.sprite = _spritesMap.GetSprite("points");
            _stats[1].value.text = Formatter.SplitNumber(_battleReport.points ?? 0);


            // Only the attacking case swaps the squads title, and the other case keeps the prefab
            // text.
            _attackedTitle.color = isAttack ? _owrColor : _enemyColor;
            if (isAttack)
            {
                _squadsTitle.text = Elravan.Locale.Locale.TryGet("battle_report_info_squads_title_2");
            }
        }

        /// <summary>
        /// Every flag is false except isMine, which is true when the target map is not the player's
        /// primary map.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = false;
            isAttack = false;
            isRevenge = false;
            isMine = _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap;
        }

        public void OnReplayClicked()
        {
            // Shown before the request starts. Both callbacks hide it and clear the reference.
            _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);

            var request = new LoadReplayRequest(_battleReport.battleId);
            request.Complete += OnReplayLoaded;
            request.Error += OnError;
            request.Start();
        }

        public void OnPreviewClicked()
        {
            GameStateManager.MapBattleReportPreview((int)_battleReport.id, _battleReport.aggressorMapId);
        }

        /// <summary>
        /// Unsubscribes both handlers so neither fires again for this request, then hides the
        /// overlay. The replay starts only when DeserializeReplayOrShowDialog returns no error
        /// dialog.
        /// </summary>
        void OnReplayLoaded(HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;
            if (_blockingOverlay != null)
            {
                BlockingOverlay.Hide(_guiManager);
            }

            _blockingOverlay = null;

            IReplayDataProvider replayDataProvider;
            var errorDialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out replayDataProvider);
            if (errorDialog == null)
            {
                GameStateManager.WatchReplay(_battleReport, replayDataProvider);
            }
        }

        /// <summary>
        /// Same cleanup as on success, then a reload dialog that pairs the replay error code with
        /// the request's own error code.
        /// </summary>
        void OnError(HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;

            if (_blockingOverlay != null)
            {
                BlockingOverlay.Hide(_guiManager);
            }
            _blockingOverlay = null;
            GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode));
        }

        /// <summary>
        /// Inspector row: label, icon and value.
        /// </summary>
        [System.Serializable]
        public class Stat
        {
            public Text text;
            public Image image;
            public Text value;
        }
    }
}
