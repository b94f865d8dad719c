/*
 * Builds a dynamic stats record for one resource change and adds amounts to it. _new turns the
 * change reason into an item label and a reason value. It then reads player, tournament, session,
 * clan and referrer data from context.storage, uses defaults for missing entries, and returns the
 * record with optional fields set only when their source values exist. add and addExp then
 * accumulate non-negative amounts into per-resource counter fields of such a record, creating each
 * counter at its first positive addition.
 */
using System;
using System.Collections.Generic;
namespace rambo.modules._Stats
{
	public sealed class ResourceChangeStat_Impl_
	{
		private static Dictionary<string, int> hxEnums;
		public ResourceChangeStat_Impl_()
		{
		}
		
		
		/// <summary>
		/// Returns an untyped record, with distinctId stored as given; storage is only read here,
		/// through _get.
		/// </summary>
		public static object _new(string distinctId, global::rambo.Context context, ResourceChangeType type, ResourceChangeReason reason)
		{
			object resourceChange = null;
			// Index 32 is the one reason whose label depends on its first parameter: true gives
			// "PvP" and false gives "PvE". Every other reason uses its enum constructor name.
			string item = reason.index == 32?((global::haxe.lang.Runtime.toBool(reason.@params[0])) ? "PvP" : "PvE"):global::haxe.root.Type.enumConstructor(reason);
			string reasonValue = null;
			// Most cases turn params[0] into text. The exceptions are: the group that yields an
			// empty string; 32, which uses the constructor name of the BattleVictoryType in
			// params[1]; 40 and 48, which render an int through Std.string from params[0] and
			// params[1]; and 46, which uses a fixed word per invite type. An index matching no
			// case leaves reasonValue null.
			switch (((int) (reason.index) ))
			{
				
				case 0:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 1:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 2:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 3:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 4:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 5:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 6:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 7:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 8:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 9:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 10:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 11:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 12:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 13:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 14:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 15:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 16:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 17:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 18:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 19:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 20:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 21:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 22:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				// These reasons contribute no value text, so the record gets an empty string
				// rather than null.
				case 23:
				case 24:
				case 31:
				case 33:
				case 37:
				case 47:
				case 49:
				case 50:
				case 51:
				case 52:
				case 55:
				case 56:
				case 59:
				{
					reasonValue = string.Empty;
					break;
				}
				
				
				case 25:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 26:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 27:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 28:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 29:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 30:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 32:
				{
					reasonValue = global::haxe.root.Type.enumConstructor(((BattleVictoryType) (reason.@params[1]) ));
					break;
				}
				
				
				case 34:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 35:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 36:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 38:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 39:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 40:
				{
					reasonValue = global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.toInt(reason.@params[0]))) )));
					break;
				}
				
				
				case 41:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 42:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 43:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 44:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 45:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 46:
				{
					// Only invite types 0 and 1 are mapped; any other index leaves reasonValue
					// null.
					switch (((int) (((InviteRewardType) (reason.@params[0]) ).index) ))
					{
						
						case 0:
						{
							reasonValue = "register";
							break;
						}
						
						
						case 1:
						{
							reasonValue = "level";
							break;
						}
						
						
					}
					
					break;
				}
				
				
				case 48:
				{
					// Uses the second parameter, not the first, and renders it as an int.
					reasonValue = global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.toInt(reason.@params[1]))) )));
					break;
				}
				
				
				case 53:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 54:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 57:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
				case 58:
				{
					reasonValue = global::haxe.lang.Runtime.toString(reason.@params[0]);
					break;
				}
				
				
			}
			
			object tzOffsetValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
			// A missing tzOffset is formatted as offset 0.
			string _tzOffset = Utils.formatTimeZone(tzOffsetValue != null?global::haxe.lang.Runtime.toInt(tzOffsetValue):0);
			object isAdminValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "isAdmin"}));
			// isAdmin is false unless storage holds a value that converts to true.
			bool _isAdmin = isAdminValue != null && global::haxe.lang.Runtime.toBool(isAdminValue);
			// Stays 0 when self.tournament is absent, so such players report league "0".
			int _tournamentLeague = 0;
			object tournamentObject = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}));
			if (tournamentObject != null)
			{
				// league is read as a numeric field and truncated to int.
				_tournamentLeague = ((int) (global::haxe.lang.Runtime.getField_f(((object) (tournamentObject) ), "league", 376426415, true)) );
			}
			
			global::rambo.modules.PlayerModule playerModule = context.modules.player;
			object expValue = playerModule.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			// getLevel's result is shifted by one, so a player with no exp is reported at
			// getLevel(0) + 1.
			int _playerLevel = playerModule.getLevel(expValue != null?global::haxe.lang.Runtime.toInt(expValue):0) + 1;
			object ratingValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "rating"}));
			int _playerRating = ratingValue != null?global::haxe.lang.Runtime.toInt(ratingValue):0;
			object sessionNumberValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "sessionNumber"}));
			// Defaults differ per field: a missing session number counts as 1, while a missing
			// rating or purchase counter counts as 0.
			int _sessionNumber = sessionNumberValue != null?global::haxe.lang.Runtime.toInt(sessionNumberValue):1;
			object headquartersValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "levels", "headquarters"}));
			// The headquarters level is reported one higher than stored, so a missing level
			// reports 1.
			int _headquartersLevel = (headquartersValue != null?global::haxe.lang.Runtime.toInt(headquartersValue):0) + 1;
			string _tournamentLeagueStr = global::haxe.root.Std.@string(((object) (((int) (_tournamentLeague) )) ));
			string _resourceChange = null;
			// Type index 0 maps to "spend" and 1 to "receive"; any other index leaves the
			// direction null.
			switch (((int) (type.index) ))
			{
				
				case 0:
				{
					_resourceChange = "spend";
					break;
				}
				
				
				case 1:
				{
					_resourceChange = "receive";
					break;
				}
				
				
			}
			
			object iapPurchasedValue = context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "counterIapPurchased"}));
			// Each value pairs with the hash at the same position, and each hash list is
			// ascending, so a new field needs its hash and value inserted at matching positions.
			// The first part holds the tz text, direction, admin flag, a fixed literal,
			// distinctId, item, reasonValue and league text. The numeric part holds headquarters
			// level, rating, player level, purchase counter, session number and a constant.
			resourceChange = new global::haxe.lang.DynamicObject(new int[]{109115577, 313673513, 315552929, 452381018, 971700030, 1656313941, 1904486783, 2109144675}, new object[]{_tzOffset, _resourceChange, _isAdmin, "appsflyer", distinctId, item, reasonValue, _tournamentLeagueStr}, new int[]{96609422, 584147665, 674969936, 730394741, 981769629, 1088435744}, new double[]{_headquartersLevel, _playerRating, _playerLevel, (iapPurchasedValue != null?global::haxe.lang.Runtime.toInt(iapPurchasedValue):0), _sessionNumber, 30304.0});
			string _appsFlyerCampaign = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "appsFlyerCampaign"})));
			// Each of the four optional fields below is set only when storage holds a non-null
			// value; an empty string still counts and is written.
			if (!string.Equals(_appsFlyerCampaign, default(string)))
			{
				global::haxe.lang.Runtime.setField(((object) (resourceChange) ), "referrer_campaign", 1527172528, ((object) (_appsFlyerCampaign) ));
			}
			
			string _appsFlyerSource = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "appsFlyerSource"})));
			if (!string.Equals(_appsFlyerSource, default(string)))
			{
				global::haxe.lang.Runtime.setField(((object) (resourceChange) ), "referrer_source", 943353723, ((object) (_appsFlyerSource) ));
			}
			
			// clanId and clanRole are checked independently, so a role can be written without an
			// id and an id without a role.
			string _clanId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanId"})));
			if (!string.Equals(_clanId, default(string)))
			{
				global::haxe.lang.Runtime.setField(((object) (resourceChange) ), "alliance_id", 1741974883, ((object) (_clanId) ));
			}
			
			string _enteredClanRole = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanRole"})));
			if (!string.Equals(_enteredClanRole, default(string)))
			{
				global::haxe.lang.Runtime.setField(((object) (resourceChange) ), "alliance_role", 1573940990, ((object) (_enteredClanRole) ));
			}
			
			return resourceChange;
		}
		
		
		/// <summary>
		/// A negative amount throws, zero returns without creating a field, and a res outside the
		/// six names below is ignored silently.
		/// </summary>
		public static void add(object this1, string res, int amount)
		{
			if (amount < 0)
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(((object) (amount) ))), " ресурса "), res), " в стату"));
			}
			
			if (amount == 0)
			{
				return;
			}
			
			switch (res)
			{
				
				case "bucks":
				{
					// Each case reads <res>_amt, treats a missing field as 0, and writes back the
					// sum. Example: with bucks_amt at 5, add(stat, "bucks", 3) stores 8; on a
					// fresh record it stores 3.
					int bucksAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "bucks_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "bucks_amt", 933156833, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "bucks_amt", 933156833, ((object) (((int) (bucksAmount) )) ));
					break;
				}
				
				
				case "iron":
				{
					int ironAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "iron_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "iron_amt", 1896205393, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "iron_amt", 1896205393, ((object) (((int) (ironAmount) )) ));
					break;
				}
				
				
				case "product":
				{
					int productAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "product_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "product_amt", 1896739256, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "product_amt", 1896739256, ((object) (((int) (productAmount) )) ));
					break;
				}
				
				
				case "real":
				{
					int realAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "real_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "real_amt", 392728935, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "real_amt", 392728935, ((object) (((int) (realAmount) )) ));
					break;
				}
				
				
				case "stone":
				{
					int stoneAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "stone_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "stone_amt", 384558574, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "stone_amt", 384558574, ((object) (((int) (stoneAmount) )) ));
					break;
				}
				
				
				case "wood":
				{
					int woodAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "wood_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "wood_amt", 1392892086, true))) )) : (0)) + amount;
					global::haxe.lang.Runtime.setField(((object) (this1) ), "wood_amt", 1392892086, ((object) (((int) (woodAmount) )) ));
					break;
				}
				
				
			}
		}
		
		
		/// <summary>
		/// Same contract as add, but for the single exp_amt counter: a negative amount throws and
		/// zero is a no-op.
		/// </summary>
		public static void addExp(object this1, int amount)
		{
			if (amount < 0)
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(((object) (amount) ))), " экспы в стату"));
			}
			
			if (amount == 0)
			{
				return;
			}
			
			// Example: with exp_amt absent, an amount of 10 stores 10, and a later addExp of 4
			// stores 14.
			int expAmount = ((global::haxe.root.Reflect.hasField(((object) (this1) ), "exp_amt")) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (this1) ), "exp_amt", 515989030, true))) )) : (0)) + amount;
			global::haxe.lang.Runtime.setField(((object) (this1) ), "exp_amt", 515989030, ((object) (((int) (expAmount) )) ));
		}
		
		
	}
}
