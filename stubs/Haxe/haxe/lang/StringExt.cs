// Stands in for the Haxe runtime (hxcs): Haxe String methods over .NET strings.
namespace haxe.lang
{
	public static class StringExt
	{
		public static int indexOf(string me, string str, object startIndex)
		{
			int start = startIndex == null ? 0 : Runtime.toInt(startIndex);
			if (start < 0) start = 0;
			if (start > me.Length) return -1;
			return me.IndexOf(str, start, System.StringComparison.Ordinal);
		}

		public static int lastIndexOf(string me, string str, object startIndex)
		{
			int start = startIndex == null ? me.Length : Runtime.toInt(startIndex);
			for (int i = System.Math.Min(start, me.Length - str.Length); i >= 0; i--)
			{
				if (string.CompareOrdinal(me, i, str, 0, str.Length) == 0) return i;
			}
			return -1;
		}

		public static string substr(string me, int pos, object len)
		{
			int l = len == null ? me.Length : Runtime.toInt(len);
			if (pos < 0)
			{
				pos = me.Length + pos;
				if (pos < 0) pos = 0;
			}
			if (pos >= me.Length || l == 0) return "";
			if (l < 0)
			{
				l = me.Length + l - pos;
				if (l <= 0) return "";
			}
			if (pos + l > me.Length) l = me.Length - pos;
			return me.Substring(pos, l);
		}

		public static string substring(string me, int startIndex, object endIndex)
		{
			int end = endIndex == null ? me.Length : Runtime.toInt(endIndex);
			if (end < 0) end = 0;
			if (startIndex < 0) startIndex = 0;
			if (end > me.Length) end = me.Length;
			if (startIndex > me.Length) startIndex = me.Length;
			if (startIndex > end)
			{
				int t = end;
				end = startIndex;
				startIndex = t;
			}
			return me.Substring(startIndex, end - startIndex);
		}

		public static haxe.root.Array<object> split(string me, string delimiter)
		{
			string[] parts = delimiter == "" ? null : me.Split(new string[]{delimiter}, System.StringSplitOptions.None);
			if (parts == null)
			{
				parts = new string[me.Length];
				for (int i = 0; i < me.Length; i++) parts[i] = me[i].ToString();
			}
			object[] r = new object[parts.Length];
			for (int i = 0; i < parts.Length; i++) r[i] = parts[i];
			return new haxe.root.Array<object>(r);
		}
	}
}
