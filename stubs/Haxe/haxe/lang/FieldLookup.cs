// Stands in for the Haxe runtime (hxcs): the field-name hash and the names seen with their hashes.
using System.Collections.Generic;

namespace haxe.lang
{
	/// <summary>
	/// Field names are reached by a hash of the name. The table keeps each name that passed through
	/// the runtime (field access, parsed JSON, reflection), so a hash can be turned back into it.
	/// </summary>
	public static class FieldLookup
	{
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public static int hash(string s)
		{
			int acc = 0;
			unchecked
			{
				for (int i = 0; i < s.Length; i++)
				{
					acc = (223 * (acc >> 1) + s[i]) << 1;
				}
			}
			int h = (int) (((uint) acc) >> 1);
			lock (names)
			{
				names[h] = s;
			}
			return h;
		}

		public static void register(string name, int hash)
		{
			if (name == null) return;
			lock (names)
			{
				names[hash] = name;
			}
		}

		public static string lookupHash(int hash)
		{
			lock (names)
			{
				string name;
				return names.TryGetValue(hash, out name) ? name : null;
			}
		}
	}
}
