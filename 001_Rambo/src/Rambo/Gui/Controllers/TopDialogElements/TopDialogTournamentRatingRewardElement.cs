/*
 * Fills one reward band row in the tournament rating. It sets a title color chosen by band index
 * and shows the one-based position or range. It also shows an optional promotion icon, an optional
 * currency amount and an optional chest icon. The chest icon is fetched through a resource handle
 * whose callback sets the sprite. The handle is kept so Dispose can release it.
 */
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentRatingRewardElement : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Color[] _titleBackgroundColors;
        [SerializeField]
        private Image _titleBackground;

        [SerializeField]
        private Image _background;

        [SerializeField]
        private Text _positionText;

        [SerializeField]
        private RectTransform _container;

        [SerializeField]
        private GameObject _promoteObject;

        [SerializeField]
        private Image _promoteImage;

        [SerializeField]
        private GameObject _chestObject;

        [SerializeField]
        private Image _chestImage;

        [SerializeField]
        private GameObject _realObject;

        [SerializeField]
        private Text _realAmountText;

        /// <summary>
        /// Set only when the reward has a chest; otherwise it stays null, which Dispose checks.
        /// </summary>
        private IResource<Sprite> _chestIconLoader;

        public void Init(
            lanvetor.rambo.defData.DefData defs,
            TimeProvider timeProvider,
            int idx,
            int minPos,
            int maxPos,
            lanvetor.rambo.defData.TournamentLeagueRewardDef reward,
            Sprite promoteLeagueIcon)
        {
            _titleBackground.color = _titleBackgroundColors.GetByIndexOrLast(idx);

            // Positions arrive zero-based, so minPos 3 and maxPos 9 display 4 and 10; equal values
            // use the single-position text instead.
            if (minPos == maxPos)
            {
                _positionText.text = Locale.TryGet("tournament_rating_reward_position_norange", minPos + 1);
            }
            else
            {
                _positionText.text = Locale.TryGet("tournament_rating_reward_position", minPos + 1, maxPos + 1);
            }

            if (promoteLeagueIcon != null)
            {
                _promoteObject.SetActive(true);
                _promoteImage.sprite = promoteLeagueIcon;
            }
            else
            {
                _promoteObject.SetActive(false);
            }

            if (reward.real != null)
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
                var chestDef = defs.chests[reward.chestId];
                var iconId = chestDef.icon;
                // A limited chest that is not available at the current time shows the backup
                // chest's icon instead, the same rule the finished panel applies.
                if (chestDef.limited != null && !chestDef.limited.IsAvailable(timeProvider.GetTime()))
                {
                    iconId = defs.chests[defs.tournament.rewardSettings.backupChestId].icon;
                }
                _chestIconLoader = ResourceStorage.Instance.Get<Sprite>(iconId);
                // The sprite is assigned inside the callback, which may run after Init returns.
                _chestIconLoader.GetAsset( 
                    sprite =>
                    {
                        _chestImage.sprite = sprite;
                    }
                );
            }
            else
            {
                _chestObject.SetActive(false);
            }
        }

        public void Dispose()
        {
            // Only the chest handle needs releasing; everything else is plain UI state set in
            // Init.
            if (_chestIconLoader != null)
            {
                _chestIconLoader.Dispose();
            }
        }
    }
}
