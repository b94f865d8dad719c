/*
 * Asks the player to rate the app and limits how often the prompt appears. TryShow checks a
 * cooldown since the last showing and a cap on the show count, both read from Preferences. Each of
 * the three buttons updates that count, sends a rating stat event and closes the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Configuration;
using Rambo.Gui.Controllers.Elements;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.Utils;
using Helpshift;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
    public class RatingDialog : GuiController {
        [SerializeField]
        private StretchedTitle _title;
        [SerializeField]
        private Text _label;
        [SerializeField]
        private Text _header;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private Text _fiveButtonLabel;
        [SerializeField]
        private Text _otherButtonLabel;

        /// <summary>
        /// Never shows during the tutorial. Otherwise it shows only when more than
        /// rateUsShowCooldown milliseconds have passed since the last showing and the show count is
        /// below maxRateUsShowTimes; it returns whether the dialog was shown.
        /// </summary>
        public static bool TryShow(DataCenter dataCenter, GuiManager guiManager) {
            if (dataCenter.Tutorial.IsTutorActive)
                return false;
            var times = Preferences.RateUsShowTimes;
            var lastShowTime = Preferences.LastRateUsShowTime;
            // Milliseconds since DateTime's epoch, in the same unit Init stores as the last show
            // time.
            var currentTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            if (currentTime - lastShowTime > dataCenter.Defs.commonVariables.rateUsShowCooldown && times < dataCenter.Defs.commonVariables.maxRateUsShowTimes) {
                var dialog = guiManager.Show<RatingDialog>(DisplayMode.Fullscreen);
                dialog.Init();
                return true;
            }

            return false;
        }

        public void Init() {
            IsModal = true;

            _title.SetText(Locale.TryGet("rating_dialog_title"));
            _label.text = Locale.TryGet("rating_dialog_text", Locale.TryGet("application_name"));
            _header.text = Locale.TryGet("rating_dialog_header", Locale.TryGet("application_name"));
            _description.text = Locale.TryGet("rating_dialog_desc");
            _fiveButtonLabel.text = Locale.TryGet("rating_dialog_five_button");
            _otherButtonLabel.text = Locale.TryGet("rating_dialog_other_button");
            // The cooldown in TryShow is measured from this moment.
            Preferences.LastRateUsShowTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public void OnFiveClicked() {
            // int.MaxValue can never be below maxRateUsShowTimes, so choosing a rating stops the
            // prompt for good.
            Preferences.RateUsShowTimes = int.MaxValue;
            Application.OpenURL("market://details?id=" + Config.Instance.ApplicationId);
            SendEvent("5");
            Close();
        }

        public void OnOtherClicked() {
            Preferences.RateUsShowTimes = int.MaxValue;
            var shiftInstance = HelpshiftSdk.getInstance();
            shiftInstance.showConversation();
            SendEvent("1-4");
            Close();
        }

        public void OnCloseClicked() {
            // Each dismissal moves the count one step closer to maxRateUsShowTimes.
            Preferences.RateUsShowTimes++;
            SendEvent(string.Empty);
            Close();
        }

        /// <summary>
        /// Reports the choice: "5", "1-4", or an empty string for a plain close.
        /// </summary>
        private void SendEvent(string result) {
            var ratingEvent = MellanoStats.CreateEvent<RatingEvent>();
            ratingEvent.Result = result;
            MellanoStats.SendEvent(ratingEvent);
        }
    }
}
