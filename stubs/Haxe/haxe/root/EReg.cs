// Stands in for the Haxe runtime (hxcs): Haxe's regular expression over System.Text.RegularExpressions.
using System.Text.RegularExpressions;

namespace haxe.root
{
	/// <summary>
	/// Haxe's EReg also has matchedLeft, matchedRight, matchedPos, split and map, which this stub
	/// lacks.
	/// </summary>
	public class EReg
	{
		private readonly Regex regex;

		private readonly bool isGlobal;

		private Match m;

		public EReg(string r, string opt)
		{
			RegexOptions o = RegexOptions.None;
			foreach (char c in opt ?? "")
			{
				if (c == 'i') o |= RegexOptions.IgnoreCase;
				else if (c == 'm') o |= RegexOptions.Multiline;
				else if (c == 's') o |= RegexOptions.Singleline;
				else if (c == 'g') this.isGlobal = true;
			}
			this.regex = new Regex(r, o);
		}

		public bool match(string s)
		{
			this.m = this.regex.Match(s);
			return this.m.Success;
		}

		public string matched(int n)
		{
			if (this.m == null || !this.m.Success || n < 0 || n >= this.m.Groups.Count) throw haxe.lang.HaxeException.wrap("EReg::matched");
			Group g = this.m.Groups[n];
			return g.Success ? g.Value : null;
		}

		public string replace(string s, string by)
		{
			string b = Regex.Replace(by, @"\$(\d)", "$${$1}").Replace("$$", "$");
			return this.isGlobal ? this.regex.Replace(s, b) : this.regex.Replace(s, b, 1);
		}
	}
}
