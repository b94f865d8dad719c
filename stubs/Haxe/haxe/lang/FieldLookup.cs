// Stands in for the Haxe runtime (hxcs): the field-name hash and the names seen with their hashes.
using System.Collections.Generic;
using System.Reflection;

namespace haxe.lang
{
	/// <summary>
	/// Field names are reached by a hash of the name. The table keeps each name that passed through
	/// the runtime (field access, parsed JSON, reflection) and the string constants the logic's code
	/// names fields with, so a hash can be turned back into its name.
	/// </summary>
	public static class FieldLookup
	{
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		/// <summary>
		/// The fields of the anonymous objects that the generated code builds from hashes alone
		/// (DynamicObject literals); hxcs compiles such names into this table.
		/// </summary>
		static FieldLookup()
		{
			foreach (string name in new string[] {
			"addClanPerk", "addedHero", "addedParts", "aggressorId", "aggressorLevel", "aggressorMapId",
			"aggressorName", "aggressorRating", "algorithm", "amount", "baseResource", "baseReward", "batch",
			"battleReport", "battleReportId", "bucks", "buildingDamage", "canRevenge", "cellId", "clan",
			"clanBaseLocation", "clanId", "className", "consumables", "contractType", "coords", "cost", "count",
			"creationTime", "damage", "data", "defId", "defs", "description", "distinct_id", "duration", "endTime",
			"event_id", "excludes", "exp", "fileName", "fusionCounter", "health", "heroBoostConsumable",
			"heroBoostConsumables", "heroId", "heroPart", "hq_level", "icon", "id", "if_tester", "instantCost",
			"itemId", "joinClanSuccess", "kind", "league", "leaveClan", "level", "levelInfo", "lineNumber", "lockMap",
			"logo", "lostRating", "mapId", "mapItemToDelId", "matchmaking", "matchmakingRating", "maxLevel",
			"members", "methodName", "minLevel", "minRating", "mineExpire", "mineLevel", "mineLost", "name",
			"newItems", "newRequest", "open", "optionalRewards", "packId", "payment", "playerId", "position",
			"purpose", "random", "rating", "real_buy_count", "reason_subtype", "referrer_type",
			"removeHeroFromCarrier", "resource", "resourceLimits", "resources", "restriction", "result", "role",
			"sectorId", "selfBattleReport", "selfBattleResult", "session_num", "spendReal", "squads", "startTime",
			"state", "stateId", "success", "targetCellId", "targetLevel", "targetMapId", "targetType", "time",
			"timezone", "total", "trainingCount", "trainingGroundLevel", "type", "units", "upgradedItems", "userId",
			"user_league", "user_level", "user_rating", "version", "viewed", "warsTotal", "warsWon", "wholeHero", "x",
			"y" })
			{
				hash(name);
			}
		}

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

		private static bool constantsRead;

		public static string lookupHash(int hash)
		{
			lock (names)
			{
				string name;
				if (names.TryGetValue(hash, out name))
					return name;
				if (!constantsRead)
				{
					constantsRead = true;
					readConstants(typeof(FieldLookup).Assembly);
					if (names.TryGetValue(hash, out name))
						return name;
				}
				return null;
			}
		}

		/// <summary>
		/// Registers the string constants loaded by the code of the assembly (ldstr), the names its
		/// object literals are written with.
		/// </summary>
		private static void readConstants(Assembly assembly)
		{
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			Module module = assembly.ManifestModule;
			foreach (System.Type t in assembly.GetTypes())
			{
				List<MethodBase> methods = new List<MethodBase>(t.GetMethods(all));
				methods.AddRange(t.GetConstructors(all));
				foreach (MethodBase m in methods)
				{
					MethodBody body;
					try
					{
						body = m.GetMethodBody();
					}
					catch (System.Exception)
					{
						continue;
					}
					byte[] il = body == null ? null : body.GetILAsByteArray();
					if (il == null)
						continue;
					for (int i = 0; i + 4 < il.Length; i++)
					{
						if (il[i] != 0x72 || il[i + 4] != 0x70)
							continue;
						int token = System.BitConverter.ToInt32(il, i + 1);
						try
						{
							string s = module.ResolveString(token);
							if (s.Length > 0 && s.Length < 64)
								names[hash(s)] = s;
						}
						catch (System.Exception)
						{
						}
					}
				}
			}
		}
	}
}
