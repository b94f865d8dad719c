using Elravan.Utils;

namespace Rambo.Locales
{
	/// <summary>
	/// The fixer the language list uses for the native names of right-to-left languages, which are
	/// shown whatever the current language is; it lays them out as RegExpArabicFixer does.
	/// </summary>
	public class ArabicSupportFixer : RegExpArabicFixer
	{
	}
}
