/*
 * Loads the client's locales through InitLocalesTask. It checks the current language, the saved
 * choice, string lookup, right-to-left fixing and plural forms, and that the en and ru string
 * files match and cover the definitions' display texts. Tests set Config, PlayerPrefs and the
 * static Locale directly. RunInitLocales uninitialises Locale before every load so each load
 * starts fresh, and Dispose clears the saved language after each test.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Elravan.Locale;
using Rambo.Configuration;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// The client's locales as the start loads them (InitLocalesTask) from Assets/Resources/Locales.
    /// </summary>
    [Collection("Framework globals")]
    public class LocaleTests : System.IDisposable
    {
        /// <summary>The saved language is the device's: the games other tests start find none, as a new device has.</summary>
        public void Dispose()
        {
            PlayerPrefs.DeleteKey("locale");
        }

        /// <summary>
        /// Returns the task that Complete received, or null if Start did not complete it
        /// synchronously, so NotNull checks that loading finished within Start.
        /// </summary>
        private static ILoadingTask RunInitLocales()
        {
            Locale.Uninit();
            var task = new InitLocalesTask();
            ILoadingTask completed = null;
            task.Complete = t => completed = t;
            task.Start();
            return completed;
        }

        [Fact]
        public void LanguagesAndStringsLoadThenTheChosenLanguageTakesOverOnTheNextStart()
        {
            // Each test builds its config with the build's default language, which applies when no
            // usable language is saved.
            Config.Create().AppendConfig("{\"build\": {\"PlatformType\": \"Android\", \"DefaultLocale\": \"en\"}}");
            // With no saved language, the build default is used and then saved, as the PlayerPrefs
            // check below shows.
            PlayerPrefs.DeleteKey("locale");

            Assert.NotNull(RunInitLocales());
            Assert.Equal("en", Locale.Current.Shortcut);
            Assert.Equal("en", PlayerPrefs.GetString("locale"));
            Assert.Equal("en", Config.Instance.Lang);
            Assert.Contains(Locale.Supported, l => l.Shortcut == "ru" && l.Native == "Русский");
            Assert.Equal("OK", Locale.TryGet("ok_button"));
            // Formats the string with its argument, so 3 gives "Level 3".
            Assert.Equal("Level 3", Locale.TryGet("formated_level", 3));
            // A missing key comes back as the key itself.
            Assert.Equal("no_such_key", Locale.TryGet("no_such_key"));

            // The options dialog saves the new language and reloads the game, which starts again.
            PlayerPrefs.SetString("locale", "ru");
            Assert.NotNull(RunInitLocales());

            Assert.Equal("ru", Locale.Current.Shortcut);
            Assert.Equal("ОК", Locale.TryGet("ok_button"));
            // Same lookup through the string extension form.
            Assert.Equal("Уровень 3", "formated_level".TryGet(3));
        }

        [Fact]
        public void UnknownSavedLanguageFallsBackToTheBuildDefault()
        {
            Config.Create().AppendConfig("{\"build\": {\"PlatformType\": \"Android\", \"DefaultLocale\": \"ru\"}}");
            // "xx" is not among the supported languages, so the build default wins and also
            // replaces the saved value.
            PlayerPrefs.SetString("locale", "xx");

            RunInitLocales();

            Assert.Equal("ru", Locale.Current.Shortcut);
            Assert.Equal("ru", PlayerPrefs.GetString("locale"));
        }

        [Fact]
        public void RightToLeftStringsPassThroughTheFixerAndPluralsFollowTheLanguage()
        {
            Locale.Uninit();
            // Languages are set by hand here, without running the loading task.
            Locale.SetSupported(new[] { new LocaleInfo { Shortcut = "ar", RTL = true }, new LocaleInfo { Shortcut = "ru" } });
            Locale.SetCurrent("ar", null);
            Locale.RtlFixer = new Elravan.Utils.RegExpArabicFixer();
            Locale.AddStrings(new System.Collections.Generic.Dictionary<string, string> { { "hello", "سلام 12" } });
            // The fixer rewrites the stored text before it is returned, and the result is asserted
            // exactly.
            Assert.Equal("12 مالس", Locale.TryGet("hello"));

            Locale.SetCurrent("ru", null);
            Locale.AddStrings(new System.Collections.Generic.Dictionary<string, string>
            {
                { "squad_one", "{0} отряд" }, { "squad_few", "{0} отряда" }, { "squad_many", "{0} отрядов" }
            });
            // Russian plural rule: 21 ends in 1 (not 11) and takes the one form, 3 takes the few
            // form, and 11 to 14 take the many form.
            Assert.Equal("21 отряд", Locale.GetPluralForm("squad", "", 21));
            Assert.Equal("3 отряда", Locale.GetPluralForm("squad", "", 3));
            Assert.Equal("11 отрядов", Locale.GetPluralForm("squad", "", 11));
            // When no form exists for the key, the given default is returned.
            Assert.Equal("none", Locale.GetPluralForm("hero", "none", 2));
            // RtlFixer is static, so it is cleared here to keep it from reaching later tests.
            Locale.RtlFixer = null;
        }

        /// <summary>
        /// A key Russian lacks shows the English text and one both lack shows the key itself, so the two
        /// languages hold the same keys, and every name and description the definitions give the screens (a perk's title too) is one.
        /// </summary>
        [Fact]
        public void BothLanguagesHoldTheSameKeysAndTheDefinitionsNamesAreAmongThem()
        {
            var en = Strings("Resources/Locales/en.json");
            var ru = Strings("Resources/Locales/ru.json");
            // Checking both differences means neither file may hold a key the other lacks.
            Assert.Empty(en.Keys.Except(ru.Keys));
            Assert.Empty(ru.Keys.Except(en.Keys));

            var defs = JsonNode.Parse(File.ReadAllText(Rambo.Tests.SharedLogic.LogicFixture.AssetPath("Defs/defs.json")));
            // Takes every entry of these sections and of the tournament leagues, then their name
            // and desc values.
            var shown = new[] { "mapItems", "units", "heroes", "chests", "heroBoostConsumables", "buffs", "missions", "achievements", "npcBases" }
                .SelectMany(section => defs[section].AsObject().Select(def => def.Value))
                .Concat(defs["tournament"]["leagues"].AsArray())
                .SelectMany(def => new[] { def["name"], def["desc"] })
                .Concat(defs["clanPerksTrees"].AsObject().SelectMany(tree => tree.Value["packs"].AsObject())
                    .SelectMany(pack => new[] { pack.Value["title"], pack.Value["description"] }))
                .Where(text => text != null).Select(text => (string)text);
            Assert.Empty(shown.Except(en.Keys));
        }

        private static System.Collections.Generic.Dictionary<string, string> Strings(string path)
        {
            // The files must be flat maps from string keys to string values, or deserialization
            // fails.
            return JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(
                File.ReadAllText(Rambo.Tests.SharedLogic.LogicFixture.AssetPath(path)));
        }
    }
}
