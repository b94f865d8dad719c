/*
 * Chooses which tournament panel the top dialog shows, based on the tournament model's state: a
 * league list (with or without a current-league marker), the live rating, or the finished-season
 * summary. Init must run first, because it stores the data center and passes the shared icons and
 * services to the rating and finished panels. When the season is in progress or ended, Show
 * subscribes itself to the model's season events, so the panel switches on its own when the state
 * moves on. Dispose removes those handlers and disposes both child panels.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Social;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournament : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Text _minLevelText;

        [SerializeField]
        private Text _minLevelText2;

        [SerializeField]
        private Text _topHit;

        [SerializeField]
        private Text _bottomHit;
        
        [SerializeField]
        private GameObject _leaguesPrefab;

        [SerializeField]
        private GameObject _leaguesRoot;

        [SerializeField]
        private RectTransform _leaguesContainer;

        /// <summary>
        /// Created from the prefab the first time the league list is needed, then reused on later
        /// calls.
        /// </summary>
        private TopDialogTournamentLeagues _leagues;
        
        [SerializeField]
        private TopDialogTournamentRating _rating;

        [SerializeField]
        private TopDialogTournamentFinished _finished;

        [SerializeField]
        private Sprite[] _leagueIcons;

        private DataCenter _dataCenter;

        /// <summary>
        /// Must be called before Show or Dispose, because both read the stored data center.
        /// </summary>
        public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, PlayerInfoManager playerInfoManager)
        {
            _dataCenter = dataCenter;

            _rating.Init(dataCenter, logic, guiManager, playerInfoManager, _leagueIcons);
            _finished.Init(dataCenter, logic, guiManager, _leagueIcons);
        }

        public void Show()
        {
            switch (_dataCenter.Tournament.State)
            {
                case TournamentModel.TournamentState.MinLevel:
                    ShowMinLevel();
                break;

                case TournamentModel.TournamentState.NotStarted:
                    ShowNotStarted();
                break;

                case TournamentModel.TournamentState.InProgress:
                    ShowRating();
                    // Removing before adding leaves this instance with one handler when Show runs
                    // repeatedly in this state. When the season ends, Show runs again and picks
                    // the panel for the new state.
                    _dataCenter.Tournament.SeasonEnded -= Show;
                    _dataCenter.Tournament.SeasonEnded += Show;
                    break;

                case TournamentModel.TournamentState.Ended:
                    ShowEnded();
                    _dataCenter.Tournament.SeasonCleared -= Show; //to prevent from ultimate event pile-up
                    _dataCenter.Tournament.SeasonCleared += Show;
                    break;

                default:
                    // An unlisted state throws before any panel is switched.
                    throw new Exception("Invalid tournament state " + _dataCenter.Tournament.State);
            }
        }

        public void Dispose()
        {
            // Both handlers are removed, since Show may have added either one depending on the
            // states it saw.
            _dataCenter.Tournament.SeasonCleared -= Show;
            _dataCenter.Tournament.SeasonEnded -= Show;

            _rating.Dispose();
            _finished.Dispose();
        }

        private void ShowEnded()
        {
            _leaguesRoot.SetActive(false);
            _rating.gameObject.SetActive(false);
            _finished.gameObject.SetActive(true);

            _finished.Show();
        }

        private void ShowRating()
        {
            _leaguesRoot.SetActive(false);
            _finished.gameObject.SetActive(false);
            _rating.gameObject.SetActive(true);

            _rating.Show();
        }

        private void ShowMinLevel()
        {
            // Reuses the not-started layout with no league marked, then swaps the two hint texts
            // for the minimum-level texts.
            ShowNotStarted(false);

            _topHit.gameObject.SetActive(false);
            _bottomHit.gameObject.SetActive(false);
            _minLevelText.gameObject.SetActive(true);
            _minLevelText2.gameObject.SetActive(true);

            // The configured minimum level is displayed plus one; for example, a minPlayerLevel of
            // 4 shows as 5.
            _minLevelText.text = Locale.TryGet("tournament_min_level_text", (_dataCenter.Defs.tournament.minPlayerLevel + 1).ToString());
            _minLevelText2.text = Locale.TryGet("tournament_min_level_title", (_dataCenter.Defs.tournament.minPlayerLevel + 1).ToString());
        }

        private void ShowNotStarted(bool currentLeague = true)
        {
            _topHit.gameObject.SetActive(true);
            _bottomHit.gameObject.SetActive(true);
            _minLevelText.gameObject.SetActive(false);
            _minLevelText2.gameObject.SetActive(false);
            _rating.gameObject.SetActive(false);
            _finished.gameObject.SetActive(false);

            _leaguesRoot.SetActive(true);
            if (_leagues == null)
            {
                _leagues = _leaguesPrefab.InstantiateInParent<TopDialogTournamentLeagues>(_leaguesContainer);
            }
            _leagues.gameObject.SetActive(true);
            // Passing -1 matches no element index in SetCurrentLeague, so no league is marked.
            if (currentLeague)
            {
                _leagues.SetCurrentLeague(_dataCenter.Tournament.League);
            }
            else
            {
                _leagues.SetCurrentLeague(-1);
            }
        }
    }
}
