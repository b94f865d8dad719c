using System;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The countdown to the reset of the player's clan donation limit (last donation time plus the clan's
    /// donate cooldown). It is enabled while the limit is reached; when the countdown runs out it asks for the
    /// reset once. OnEnabled tells each change of that state.
    /// </summary>
    public class ClanBankResetTimer : MonoBehaviour, IDisposable
    {
        [SerializeField] private GameObject _timerObject;
        [SerializeField] private Text _timeText;

        private ISharedLogic _logic;
        private ClanManager _clanManager;
        private bool? _enabled;
        private double? _resetTriedFor;

        public event Action<bool> OnEnabled;

        public void Init(ISharedLogic logic, ClanManager clanManager)
        {
            _logic = logic;
            _clanManager = clanManager;
            _enabled = null;
            Refresh();
        }

        public void Dispose()
        {
            _logic = null;
            _clanManager = null;
        }

        private void Update()
        {
            if (_logic != null)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            bool enabled = _logic.Clan != null && _clanManager.DonateLimitReached();
            var donateTime = _logic.Data.self.clanDonateTime;
            var needWait = (long)donateTime.GetValueOrDefault() + (long)_logic.Defs.clan.clanDonateCooldown - _logic.TimeProvider.GetTime();
            if (enabled && needWait <= 0 && _resetTriedFor != donateTime.GetValueOrDefault())
            {
                _resetTriedFor = donateTime.GetValueOrDefault();
                _logic.Commands.TryResetClanDonateResourcesLimit();
                enabled = _clanManager.DonateLimitReached();
            }

            _timerObject.SetActive(enabled);
            if (enabled)
            {
                _timeText.text = Converter.MsToFormatedString(Math.Max(0, needWait), false);
            }
            if (_enabled != enabled)
            {
                _enabled = enabled;
                if (OnEnabled != null)
                {
                    OnEnabled(enabled);
                }
            }
        }
    }
}
