/*
 * Picks and loads the UI language. It reads the saved locale shortcut and registers the supported
 * languages from a bundled JSON list. It then selects the current locale from the saved value and
 * the build default, saves the result if it changed, and loads that locale's string table when one
 * exists.
 */
using Elravan.Common;
using Elravan.Locale;
using Elravan.Utils;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitLocalesTask : ITask<ILoadingTask>, ILoadingTask
	{
		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 1; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "ILT"; } }


		public void Start()
		{
			// Null when no locale has been saved yet, for example on a first run.
			var shortcut = PlayerPrefs.GetString("locale", null);
			var languagesAsset = Resources.Load<TextAsset>("Locales/languages");
			Locale.RtlFixer = new RegExpArabicFixer();
			Locale.SetSupported(JsonLanguageInfoParser.Parse(languagesAsset.text));
			Resources.UnloadAsset(languagesAsset);
			Locale.SetCurrent(shortcut, Config.Instance.Build.DefaultLocale);

			// Also true on a first run, where the saved value is null, so the chosen locale is
			// stored for next time.
			if (shortcut != Locale.Current.Shortcut)
			{
				PlayerPrefs.SetString("locale", Locale.Current.Shortcut);
				PlayerPrefs.Save();
			}

			Config.Instance.Lang = Locale.Current.Shortcut;

			var localesAsset = Resources.Load<TextAsset>("Locales/" + Locale.Current.Shortcut);
			// A missing string file for the chosen locale leaves the string table unchanged
			// instead of failing the task.
			if (localesAsset != null)
			{
				var localesDict = JsonLocaleParser.ParseStrings(localesAsset.text, new JsonSerializer());
				Locale.AddStrings(localesDict);
			}

			Resources.UnloadAsset(localesAsset);

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
