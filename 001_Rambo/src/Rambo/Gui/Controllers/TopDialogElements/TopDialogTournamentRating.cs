/*
 * Shows the live tournament standings: the player's league, a scrollable list of top players,
 * reward bands derived from position percentages, a promotion hint and a countdown to season end.
 * Show clears earlier rows, stops any pending request and asks PlayerInfoManager for the top list.
 * OnTopLoaded then builds player rows and reward rows in one pass over that list. Update refreshes
 * the countdown about once a second and runs the tournament-end command when time runs out. Init
 * must precede Show; Dispose, which also runs on destroy, stops the loader and releases reward
 * rows.
 */
using Assets.Rambo.Gui.Controllers;
using Assets.Scripts.Rambo.Social;
using Elravan.Common;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentRating : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Text _promoteHintText;

        [SerializeField]
        private Image _leagueIconImage;

        [SerializeField]
        private RectTransform _ratingListContainer;

        [SerializeField]
        private RectTransform _ratingElementsContainer;

        [SerializeField]
        private GameObject _ratingElementPrefab;

        [SerializeField]
        private RectTransform _rewardContainer;

        [SerializeField]
        private GameObject _rewardElementPrefab;

        [SerializeField]
        private GameObject _timer;

        [SerializeField]
        private Text _timerText;

        private readonly List<TopPlayerFrame> _ratingElements = new List<TopPlayerFrame>();

        private readonly List<TopDialogTournamentRatingRewardElement> _rewardElements = new List<TopDialogTournamentRatingRewardElement>();

        private DataCenter _dataCenter;

        private ISharedLogic _logic;

        private GuiManager _guiManager;

        private Sprite[] _leagueIcons;

        [SerializeField]
        private Text _leagueName;

        /// <summary>
        /// Time of the last countdown refresh. It starts at 0, so the first Update refreshes
        /// immediately.
        /// </summary>
        private long _lastTime;

        private TaskQueue<PlayerInfoManager.IRatingTask> _topLoader;

        private PlayerInfoManager _playerInfoManager;

        /// <summary>
        /// Limits TickTournamentEnd to one call per Show, because Show resets it.
        /// </summary>
        private bool _tournamentEndTicked;

        public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, PlayerInfoManager playerInfoManager, Sprite[] leagueIcons)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _guiManager = guiManager;
            _playerInfoManager = playerInfoManager;
            _leagueIcons = leagueIcons;
        }

        public void Show()
        {
            _tournamentEndTicked = false;
            // Scrolls the list back to the top.
            _ratingElementsContainer.anchoredPosition = new Vector2(_ratingElementsContainer.anchoredPosition.x, 0);

            var defs = _dataCenter.Defs.tournament;

            var tournament = _dataCenter.Data.self.tournament;

            var leagueIdx = tournament.league;
            var leagueDef = defs.leagues[leagueIdx];

            _leagueName.text = Locale.TryGet(leagueDef.name).ToUpperInvariant();

            _leagueIconImage.sprite = _leagueIcons[leagueIdx];
            _leagueIconImage.SetNativeSize();

            // Old rows and reward elements are removed before the new request, so each Show starts
            // from an empty list. The hint shows a loading label until OnTopLoaded replaces it.
            DisposeTopLoader();
            foreach (var topPlayerFrame in _ratingElements)
            {
                Destroy(topPlayerFrame.gameObject);
            }
            _ratingElements.Clear();
            DisposeRewardElements();

            _promoteHintText.text = Locale.TryGet("loading_label");
            _topLoader = _playerInfoManager.GetTournamentTop(tournament.current.id, OnTopLoaded);
        }

        private void CreateRewardElement(int league, int minPos, int maxPos, bool promote, int rewardIdx)
        {
            // Only bands that promote show the next league's icon. Promote is false in the last
            // league, so league + 1 is used only when a higher league exists.
            var promoteLeagueIcon = !promote ? null : _leagueIcons[league + 1];
            var reward = _logic.Defs.tournament.leagues[league].rewards.GetByIndexOrLast(rewardIdx);

            var rewardElement = _rewardElementPrefab.InstantiateInParent<TopDialogTournamentRatingRewardElement>(_rewardContainer);
            rewardElement.Init(_logic.Defs, _logic.TimeProvider, rewardIdx, minPos, maxPos, reward, promoteLeagueIcon);
            _rewardElements.Add(rewardElement);
        }

        /// <summary>
        /// Player rows get one-based positions in list order. Reward bands come from walking
        /// positions as the fraction i / count: a band closes at the first row whose fraction
        /// reaches the current threshold. Rows past the last threshold form the final band.
        /// </summary>
        private void OnTopLoaded(List<PlayerGameData> list)
        {
            DisposeTopLoader();
            
            var pos = 0;
            
            foreach (var playerGameData in list)
            {
                var ratingElement = _ratingElementPrefab.InstantiateInParent<TopPlayerFrame>(_ratingElementsContainer);
                ratingElement.InitEnvironment(_logic, _guiManager, true);
                ratingElement.Init(new TopPlayerGameData(playerGameData, ++pos));
                _ratingElements.Add(ratingElement);
            }

            var defs = _dataCenter.Defs.tournament;
            var maxPercents = defs.rewardSettings.maxPositionPercents;
            
            var leagueIdx = _dataCenter.Data.self.tournament.league;
            
            var listCount = list.Count;
            
            var minPos = 0;
            var rewardIdx = 0;
            var promote = true;

            if (leagueIdx >= defs.leagues.Length - 1)
            {
                promote = false;
                _promoteHintText.text = Locale.TryGet("tournament_rating_last_league_hint");
            }
            
            bool promoteHintSet = !promote;
            
            Action<int,int> setPromoteHint = (int minPromotePos, int maxPromotePos) =>
            {
                // Shows a single one-based position when the range has one member, otherwise a
                // one-based range.
                var str = minPromotePos != maxPromotePos
                    ? $"{minPromotePos + 1}-{maxPromotePos + 1}"
                    : (maxPromotePos + 1).ToString();
                _promoteHintText.text = Locale.TryGet("tournament_rating_promote_hint", str);
                promoteHintSet = true;
            };
            
            for (int i = 0; i < listCount; i++)
            {
                // Example with 10 players, a promotion limit of 0.2 and thresholds 0.1 and 0.3.
                // Row 1 closes band 0 with position 0. Row 2 ends promotion and sets the hint to
                // 1-2. Row 3 closes band 1 with positions 1-2. The final band covers positions 3-9
                // with index 2.
                var percent = (double) i / listCount;
                
                // The band being closed ends at the previous row, so it takes the promotion flag
                // from before this row's check.
                var lastPromote = promote;
                if (promote && percent >= defs.leaguePromoteMaxPositionPercent)
                {
                    promote = false;
                    setPromoteHint(0, i - 1);
                }

                // Starting at rewardIdx skips thresholds already passed, and the break closes at
                // most one band per row.
                for (var j = rewardIdx; j < maxPercents.Length; j++)
                {
                    var maxPercent = maxPercents[j];
                    if (percent >= maxPercent)
                    {
                        CreateRewardElement(leagueIdx, minPos, i - 1, lastPromote, rewardIdx);
                        rewardIdx = j + 1;
                        minPos = i;
                        break;
                    }
                }
            }
            
            // Closes the last open band, which runs to the end of the list.
            CreateRewardElement(leagueIdx, minPos, listCount - 1, promote, rewardIdx);
            
            // If every listed player is inside the promotion range, the hint covers the whole
            // list.
            if (!promoteHintSet)
            {
                setPromoteHint(0, listCount - 1);
            }
        }

        public void InfoClick()
        {
            var leaguesDialog = _guiManager.Show<TournamentLeaguesDialog>();
            leaguesDialog.Init();
        }

        /// <summary>
        /// Scrolls so the player's row sits in the middle of the visible area. For example, a row
        /// at y -500 in a view 400 high gives an offset of 300. The offset is then clamped between
        /// 0 and the content height minus the view height.
        /// </summary>
        public void FindMeClick()
        {
            foreach (var element in _ratingElements)
            {
                if (element.Data.PlayerData.UserId == _dataCenter.PlayerModel.PlayerId)
                {
                    var anchoredPosition = element.transform.AsRect().anchoredPosition;
                    var offset = - anchoredPosition.y - _ratingListContainer.sizeDelta.y / 2;
                    var max = _ratingElementsContainer.sizeDelta.y - _ratingListContainer.sizeDelta.y;
                    if (offset > max)
                    {
                        offset = max;
                    }
                    if (offset < 0)
                    {
                        offset = 0;
                    }
                    _ratingElementsContainer.anchoredPosition = new Vector2(_ratingElementsContainer.anchoredPosition.x, offset);

                    return;
                }
            }
            // Reached whenever no loaded row carries the player's id, including before the list
            // has loaded.
            Debug.LogError("Current user not found in tournament rating!");
        }

        public void Dispose()
        {
            DisposeTopLoader();
            DisposeRewardElements();
        }

        private void Update()
        {
            if (_dataCenter.Data.self.tournament.current == null)
            {
                return;
            }
            var time = _logic.TimeProvider.GetTime();
            // Throttles refreshes to one per 1000 time units; the countdown formatter treats the
            // difference as milliseconds.
            if (time < _lastTime + 1000)
            {
                return;
            }
            _lastTime = time;
            // timeLeft goes negative once the end time has passed; the end command then fires
            // once, guarded by the flag.
            var timeLeft = (long)_dataCenter.Data.self.tournament.current.endTime - time;
            _timerText.text = Locale.TryGet("tournament_rating_timeleft_value", Converter.MsToFormatedString(timeLeft));
            if (!_tournamentEndTicked && timeLeft <= 0)
            {
                _logic.Commands.TickTournamentEnd();
                _tournamentEndTicked = true;
            }
        }

        private void OnDestroy()
        {
            // Both helpers null or clear their fields, so a Dispose that already ran leaves
            // nothing for this call to release.
            Dispose();
        }

        private void DisposeTopLoader()
        {
            if (_topLoader != null)
            {
                _topLoader.StopImmediately();
                // Nulling the field lets later calls skip the stop.
                _topLoader = null;
            }
        }

        private void DisposeRewardElements()
        {
            foreach (var element in _rewardElements)
            {
                element.Dispose();
                Destroy(element.gameObject);
            }
            _rewardElements.Clear();
        }
    }
}
