// Stands in for the Haxe runtime (hxcs): Haxe's Std API.
using System.Globalization;

namespace haxe.root
{
	public class Std
	{
		private static readonly System.Random rnd = new System.Random();

		public static string @string(object s)
		{
			if (s == null) return "null";
			return haxe.lang.Runtime.toString(s);
		}

		public static int @int(double x)
		{
			return unchecked((int) (long) x);
		}

		/// <summary>
		/// Reads a leading decimal or 0x hexadecimal integer; null when there is none.
		/// </summary>
		public static object parseInt(string x)
		{
			if (x == null) return null;
			string s = x.Trim();
			int i = 0;
			bool neg = false;
			if (i < s.Length && (s[i] == '-' || s[i] == '+'))
			{
				neg = s[i] == '-';
				i++;
			}
			long v = 0;
			int start = i;
			if (i + 1 < s.Length && s[i] == '0' && (s[i + 1] == 'x' || s[i + 1] == 'X'))
			{
				i += 2;
				start = i;
				while (i < s.Length && System.Uri.IsHexDigit(s[i]))
				{
					v = v * 16 + System.Convert.ToInt32(s[i].ToString(), 16);
					i++;
				}
			}
			else
			{
				while (i < s.Length && s[i] >= '0' && s[i] <= '9')
				{
					v = v * 10 + (s[i] - '0');
					i++;
				}
			}
			if (i == start) return null;
			return unchecked((int) (neg ? -v : v));
		}

		public static double parseFloat(string x)
		{
			if (x == null) return double.NaN;
			string s = x.Trim();
			int end = 0;
			double best = double.NaN;
			for (end = 1; end <= s.Length; end++)
			{
				double d;
				if (double.TryParse(s.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) best = d;
			}
			return best;
		}

		public static int random(int x)
		{
			if (x <= 0) return 0;
			return rnd.Next(x);
		}

		public static bool @is(object v, object t)
		{
			System.Type type = t as System.Type;
			if (v == null || type == null) return false;
			if (type == typeof(int)) return haxe.lang.Runtime.isInt(v);
			if (type == typeof(double)) return haxe.lang.Runtime.isNumber(v);
			return type.IsInstanceOfType(v);
		}
	}
}
