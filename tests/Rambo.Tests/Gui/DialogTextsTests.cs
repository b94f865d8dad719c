/*
 * Checks that four game questions and one upgrade stat show their locale texts. The questions are
 * the language change, the speed-up, the obstacle clearing and the label in the upgrade dialog.
 * The game starts with an extra rock item, so the Clear question has an obstacle to act on. Each
 * dialog is opened the way the player would open it, and its shown text is read.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The questions the game asks in its dialogs show the locale's texts, not their keys.</summary>
    [Collection("Server")]
    public class DialogTextsTests
    {
        private readonly ServerFixture _server;

        public DialogTextsTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Reads the label inside the dialog's common controls block, which holds the body of the
        /// question.
        /// </summary>
        private static string Shown(SimpleDialog dialog)
        {
            return GuiSteps.Get<Text>(GuiSteps.Get<SimpleDialogControlsBlock>(dialog, "_commonBlock"), "_label").text;
        }

        [Fact]
        public void TheLanguageSpeedUpAndObstacleQuestionsAndTheUpgradesExperienceShowTheirTexts()
        {
            using (var game = ModelsGame.Start(_server, state => ModelsGame.AddItem(state, 2,
                "{\"defId\": \"rock\", \"level\": 0, \"coords\": {\"x\": 10, \"y\": 10}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}")))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenOptionsButton();
                var options = game.GuiManager.TryGet<OptionsDialog>();
                options.OnLanguageButton();
                // Picks any language other than the current one, so that the restart question
                // appears.
                GuiSteps.Get<List<LanguageItem>>(options, "_languageItems")
                    .First(i => GuiSteps.Get<LocaleInfo>(i, "_info").Shortcut != Locale.Current.Shortcut).OnLanguageButton();
                var language = game.GuiManager.TryGet<SimpleDialog>();
                Assert.Equal("CHANGE LANGUAGE", GuiSteps.Get<Text>(language, "_title").text);
                Assert.Equal("The game restarts to change the language. Restart now?", Shown(language));
                // Answering No leaves the game running; the options dialog is then closed.
                language.OnNo();
                options.OnClose();

                var headquartersView = game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single();
                ViewSteps.PressMenuButton(game, headquartersView, "Upgrade");
                var upgrade = game.GuiManager.TryGet<UpgradeDialog>();
                // Exactly one info row in the upgrade dialog must be labelled "Experience".
                Assert.Single(Object.FindObjectsOfType<InfoDetailsElement>(), e => GuiSteps.Get<Text>(e, "_label").text == "Experience");
                upgrade.OnCloseClicked();

                var headquarters = game.DataCenter.MapModel.HeadquartersModel;
                // Starting an upgrade on the headquarters gives its menu a SpeedUp button; the
                // speed-up question begins with "Finish upgrading ".
                headquarters.Upgrade(false, false);
                ViewSteps.PressMenuButton(game, headquartersView, "SpeedUp");
                var speedUp = game.GuiManager.TryGet<SimpleDialog>();
                Assert.StartsWith("Finish upgrading ", Shown(speedUp));
                speedUp.OnClose();

                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<ObstacleView>().Single(), "Clear");
                Assert.Equal("Clear this obstacle?", Shown(game.GuiManager.TryGet<SimpleDialog>()));
            }
        }
    }
}
