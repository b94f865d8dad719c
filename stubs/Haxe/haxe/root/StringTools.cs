// Stands in for the Haxe runtime (hxcs): Haxe's StringTools API.
namespace haxe.root
{
	public class StringTools
	{
		public static string lpad(string s, string c, int l)
		{
			if (c.Length <= 0) return s;
			while (s.Length < l) s = c + s;
			return s;
		}

		public static string rpad(string s, string c, int l)
		{
			if (c.Length <= 0) return s;
			while (s.Length < l) s = s + c;
			return s;
		}

		public static bool startsWith(string s, string start)
		{
			return s.StartsWith(start, System.StringComparison.Ordinal);
		}

		public static bool endsWith(string s, string end)
		{
			return s.EndsWith(end, System.StringComparison.Ordinal);
		}

		public static string replace(string s, string sub, string by)
		{
			// An empty sub leaves s unchanged here, where Haxe's StringTools.replace puts by after
			// every character but the last.
			return sub.Length == 0 ? s : s.Replace(sub, by);
		}

		public static string trim(string s)
		{
			return s.Trim();
		}
	}
}
