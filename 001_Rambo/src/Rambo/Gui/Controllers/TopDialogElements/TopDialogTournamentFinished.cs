/*
 * Shows the player's results for a finished tournament season and lets the player claim the reward
 * and share the result. Show turns the zero-based position into a fraction of all participants.
 * From that fraction it decides promotion and picks the reward. It also stores the position,
 * promotion flag and share data that Share later posts. ReceiveRewardClick runs the reward command
 * and opens any chest the command returns. Show must run before either click handler, since both
 * read what it stored.
 */
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentFinished : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Text _leagueNameText;

        [SerializeField]
        private Image _leagueIconImage;

        [SerializeField]
        private Text _positionHintText;

        [SerializeField]
        private GameObject _promoteObject;

        [SerializeField]
        private Image _promoteImage;

        [SerializeField]
        private Text _promoteLeagueNameText;

        [SerializeField]
        private GameObject _chestObject;

        [SerializeField]
        private Text _chestNameText;

        [SerializeField]
        private Image _chestImage;

        [SerializeField]
        private GameObject _realObject;

        [SerializeField]
        private Text _realAmountText;

        [SerializeField]
        private FacebookButton _shareButton;

        private DataCenter _dataCenter;

        private ISharedLogic _logic;

        private GuiManager _guiManager;

        private Sprite[] _leagueIcons;

        //share data
        private static string _explicitShownId;

        private FacebookOpenGraph.ExplicitData _explicitData;

        /// <summary>
        /// Set by Show and read by Share for the posted story.
        /// </summary>
        private bool _promote;

        private int _tournamentPosition;

        public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, Sprite[] leagueIcons)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _guiManager = guiManager;
            _leagueIcons = leagueIcons;

            _shareButton.InitShare(_logic, new Social.SocialButtonClickHandlers.FacebookShareHandler(Share));
        }

        public void Show()
        {
            var defs = _dataCenter.Defs.tournament;

            var tournament = _dataCenter.Data.self.tournament;

            var leagueIdx = tournament.league;
            var leagueDef = defs.leagues[leagueIdx];
            
            var result = tournament.current.result;
            
            _tournamentPosition = result.position;

            _leagueNameText.text = Locale.TryGet(leagueDef.name);

            _leagueIconImage.sprite = _leagueIcons[leagueIdx];
            _leagueIconImage.SetNativeSize();

            _positionHintText.text = Locale.TryGet("tournament_finished_season_reward_hint", _tournamentPosition + 1);

            // Position is zero-based, so first place gives 0; for example, position 9 of 100 gives
            // 0.09.
            double percentage = (double)_tournamentPosition / result.total;

            // Promotion needs a fraction strictly below the configured limit and a higher league
            // to move to, so the last league never promotes.
            _promote = (percentage < defs.leaguePromoteMaxPositionPercent) && leagueIdx < defs.leagues.Length - 1;
            _promoteObject.SetActive(_promote);
            
            if (_promote)
            {
                _promoteImage.sprite = _leagueIcons[leagueIdx + 1];
                _promoteLeagueNameText.text = Locale.TryGet(defs.leagues[leagueIdx + 1].name);
            }
            
            // Defaults to the league's last reward when the fraction reaches every threshold.
            // Otherwise the first threshold the fraction is below picks the index: thresholds 0.1
            // and 0.3 with a fraction of 0.2 give index 1. leagueDef.rewards needs an entry at
            // whatever index is picked.
            var rewardIdx = leagueDef.rewards.Length - 1;
            for (int i = 0; i < defs.rewardSettings.maxPositionPercents.Length; i++)
            {
                var maxPositionPercent = defs.rewardSettings.maxPositionPercents[i];
                if (percentage < maxPositionPercent)
                {
                    rewardIdx = i;
                    break;
                }
            }

            var reward = leagueDef.rewards[rewardIdx];

            if (reward.real.HasValue)
            {
                _realObject.SetActive(true);
                _realAmountText.text = reward.real.Value.ToString();
            }
            else
            {
                _realObject.SetActive(false);
            }

            if (reward.chestId != null)
            {
                _chestObject.SetActive(true);
                var time = _logic.TimeProvider.GetTime();
                var chestDef = _logic.Defs.chests[reward.chestId];
                if (chestDef.limited != null && !chestDef.limited.IsAvailable(time))
                {
                    //the permanent backupChest will be given in this case, we need to produce the proper icon
                    chestDef = _logic.Defs.chests[defs.rewardSettings.backupChestId];
                }

                _chestImage.sprite = ResourceStorage.Instance.Get<Sprite>(chestDef.icon).Asset;
                _chestNameText.text = Locale.TryGet(chestDef.name);
            }
            else
            {
                _chestObject.SetActive(false);
            }

            //sharing
            _explicitData = new FacebookOpenGraph.ExplicitData
            {
                UI = FacebookOpenGraph.ExplicitData.UIType.tournament,
                Reason = "league-" + leagueIdx + "_" + (result.position + 1)
            };

            // Comparing against the static id sends the shown event once per tournament id, even
            // across repeated Show calls or recreated panels.
            if (_explicitShownId != tournament.current.id)
            {
                ExplicitShownEvent.Send(_explicitData);
                _explicitShownId = tournament.current.id;
            }
        }

        public void ReceiveRewardClick()
        {
            // The event's position is read before the reward command runs, so it reflects the
            // result this panel showed even if the command changes tournament data.
            var e = MellanoStats.CreateEvent<LeagueRewardGainedEvent>();
            e.Position = _dataCenter.Data.self.tournament.current.result.position + 1;

            var result = _logic.Commands.ReceiveTournamentReward();

            _shareButton.Dispose();

            MellanoStats.SendEvent(e);

            // The chest to open comes from the command's result, not from the icon Show chose.
            if (result.chestId != null)
            {
                var openChestManager = new Fx.Chest.OpenChestManager(_logic, _guiManager, _dataCenter);
                openChestManager.OpenChest(result.chestId);
            }
        }

        /// <summary>
        /// Uses the promotion flag, one-based position and share data stored by the last Show.
        /// </summary>
        private void Share()
        {
            //share
            FacebookOpenGraph.PostTournamentRewardStory(_promote, _tournamentPosition + 1, _explicitData);

            //disable button
            var buttonDisabler = _shareButton.GetComponent<ButtonDisabler>();
            // The disabler component is optional; without it the button stays enabled after
            // sharing.
            if (buttonDisabler != null)
            {
                buttonDisabler.Disable();
            }
        }

        public void Dispose()
        {
            _shareButton.Dispose();
        }
    }
}
