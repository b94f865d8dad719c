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
