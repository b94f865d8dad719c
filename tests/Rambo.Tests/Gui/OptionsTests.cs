/*
 * Opens the options dialog from the HUD and checks that each control reaches the system behind it:
 * audio muting, the locale (which reloads the game), the support desk's sections, and the rating
 * prompt's show rules. Mutes, the locale preference and the rating counters outlive a single game,
 * so each test restores them in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Player;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Extras;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The options dialog (opened from the HUD), the name dialog and the rating dialog.</summary>
    [Collection("Server")]
    public class OptionsTests
    {
        private readonly ServerFixture _server;

        public OptionsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Opens the dialog through the HUD button each time, so a reopened dialog reads its state
        /// afresh.
        /// </summary>
        private static OptionsDialog OpenOptions(StartedGame game)
        {
            game.GuiManager.TryGet<ScreenLocal>().OpenOptionsButton();
            return game.GuiManager.TryGet<OptionsDialog>();
        }

        [Fact]
        public void TurningTheSoundOffMutesItAndTheDialogShowsItOff()
        {
            using (var game = new StartedGame(_server))
            {
                var options = OpenOptions(game);
                // Sets the toggle directly, then calls the handler that the toggle's change would
                // call.
                GuiSteps.Get<Toggle>(options, "_soundToggle").isOn = false;
                options.OnSoundChange();
                options.OnClose();
                try
                {
                    // Checks the mute on the audio system itself, then checks that a freshly
                    // opened dialog shows the sound as off.
                    Assert.True(Elravan.Audio.AudioSystem.Instance.IsMuteByTags(1));
                    Assert.False(GuiSteps.Get<Toggle>(OpenOptions(game), "_soundToggle").isOn);
                }
                finally
                {
                    // Unmutes so the mute does not carry into later tests.
                    Elravan.Audio.AudioSystem.Instance.MuteSoundByTags(1, false, false);
                }
            }
        }

        [Fact]
        public void ChoosingRussianReloadsTheGameAndTheOptionsAndNameDialogsSpeakIt()
        {
            // Seeds a sawmill being built, so that speeding it up after the reload reaches the
            // naming step.
            using (var game = ModelsGame.Start(_server, state => ModelsGame.AddSawmillBuilding(state, 590)))
            {
                var options = OpenOptions(game);
                options.OnLanguageButton();
                // Keeps the current locale so the finally can restore it.
                var current = Locale.Current.Shortcut;
                try
                {
                    GuiSteps.Get<List<LanguageItem>>(options, "_languageItems")
                        .Single(i => GuiSteps.Get<LocaleInfo>(i, "_info").Shortcut == "ru").OnLanguageButton();
                    // Confirms the reload prompt that choosing a language brings up.
                    game.GuiManager.TryGet<SimpleDialog>().OnYes();

                    // Runs the reloaded game for up to 60 seconds; its output must begin with
                    // Program.BaseShown.
                    Assert.StartsWith(Program.BaseShown, Program.Play(System.TimeSpan.FromSeconds(60)));
                    Assert.Equal("ru", Locale.Current.Shortcut);
                    // The sawmill's building sped up takes the player to level 4: enterName0's words, and a
                    // tap on them opens the name dialog (a tap after the reload moves the tutorial on).
                    ViewSteps.PressMenuButton(game, (Component)game.DataCenter.MapView.GetMapItemView(5), "SpeedUp");
                    TutorialTests.OkDialog(game);
                    Assert.Equal("tutorial_enterName0_talk".TryGet(), TutorialTests.MessageShown());
                    TutorialTests.Tap(game);
                    var name = game.GuiManager.TryGet<NameDialog>();
                    // The title text sits inside the StretchedTitle's own _title field.
                    Assert.Equal("ВАШЕ ИМЯ", GuiSteps.Get<Text>(GuiSteps.Get<StretchedTitle>(name, "_title"), "_title").text);
                    GuiSteps.Get<InputField>(name, "_nameField").text = "Рэмбо";
                    // Calls OnChanged as an edit of the field would, before pressing Done.
                    name.OnChanged();
                    name.OnDoneClicked();
                    game.Sync();
                    // Checks the name on the server's record, after Sync has sent it.
                    Assert.Equal("Рэмбо", game.ServerPlayer().Name);

                    options = OpenOptions(game);
                    Assert.Equal("Ваш прогресс не сохранён в аккаунте", GuiSteps.Get<Text>(options, "_facebookStatusText").text);
                    Assert.Equal("Подключить", GuiSteps.Get<ColoredButton>(options, "_socialButton").GetComponentInChildren<Text>().text);
                }
                finally
                {
                    // Restores the locale preference; without this, later tests would start in
                    // Russian.
                    Preferences.Locale = current;
                }
            }
        }

        [Fact]
        public void TheHelpButtonsShowTheirSectionsOfTheSupportDeskToThePlayer()
        {
            using (var game = new StartedGame(_server))
            {
                // The desk instance records the last section shown and the user set on it.
                var desk = Helpshift.HelpshiftSdk.getInstance();
                var options = OpenOptions(game);
                options.OnFaqButton();
                // The section ids come from locale strings, so the expected values are read the
                // same way.
                Assert.Equal("faq:" + Locale.TryGet("faq_section_id"), desk.Shown);
                options.OnSupportButton();
                Assert.Equal("faq:" + Locale.TryGet("support_section_id"), desk.Shown);
                Assert.Equal(game.Logic.Data.self.userId, desk.User);
            }
        }

        [Fact]
        public void TheRatingDialogIsShownUntilThePlayerRatesTheGame()
        {
            using (var game = new StartedGame(_server))
            {
                try
                {
                    // TryShow returns whether it showed the dialog.
                    Assert.True(RatingDialog.TryShow(game.DataCenter, game.GuiManager));
                    game.GuiManager.TryGet<RatingDialog>().OnFiveClicked();

                    Assert.Null(game.GuiManager.TryGet<RatingDialog>());
                    // Zeroing the last show time removes any time-based wait, so the false below
                    // comes from the five-star rating alone.
                    Preferences.LastRateUsShowTime = 0;
                    Assert.False(RatingDialog.TryShow(game.DataCenter, game.GuiManager));
                }
                finally
                {
                    // Resets the stored rating counters for later tests.
                    Preferences.RateUsShowTimes = 0;
                    Preferences.LastRateUsShowTime = 0;
                }
            }
        }
    }
}
