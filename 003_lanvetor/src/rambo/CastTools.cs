/*
 * Runtime type tests on untyped definition and map objects. One group reads the object's type
 * string and compares it with a single name or, in the is_ functions, switches over a fixed set of
 * names. Another group builds a key from a prefix plus the object's defId or cellId and compares
 * the type name stored under that key in defTypeRegistry. Each test comes in up to three forms:
 * is_ returns a bool, as_ returns the same object or null, and to_ returns the same object or
 * throws a wrapped HaxeException. No form copies or changes the value.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo {
	public class CastTools {
		public CastTools() {
		}
		
		/// <summary>
		/// Holds type names under keys such as "MapItemDef." + defId. The registry-based as_ and
		/// to_ functions read it and match only when it holds the entries they look up.
		/// </summary>
		public static object defTypeRegistry;
		/// <summary>
		/// Exact, case-sensitive comparison with "mine". Any other type returns null, including
		/// "smallMine" and "bigMine".
		/// </summary>
		public static object as_GlobalMapCellMineDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "mine")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Runs the same test as as_GlobalMapCellMineDef, but a mismatch throws "Not a
		/// GlobalMapCellMineDef" instead of returning null.
		/// </summary>
		public static object to_GlobalMapCellMineDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "mine")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a GlobalMapCellMineDef");
		}
		
		
		public static object as_GlobalMapCellStoryDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "story")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object as_GlobalMapCellPlayerBaseDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "playerBase")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Throwing form: the caller gets the object back or an exception, never null.
		/// </summary>
		public static object to_ObstacleDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "obstacle")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a ObstacleDef");
		}
		
		
		public static object as_BuildersBaseDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "buildersBase")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object as_TrainingGroundDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "trainingGround")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object to_TrainingGroundDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "trainingGround")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a TrainingGroundDef");
		}
		
		
		public static object as_CommandPostDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "commandPost")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Matches only the exact type "safeBox". That name is also accepted by
		/// is_ResourceStorageBaseDef, so one object can pass both tests.
		/// </summary>
		public static object as_SafeBoxDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "safeBox")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Six type names count as resource generators; any other string falls to default and
		/// returns false.
		/// </summary>
		public static bool is_ResGeneratorDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "bucksGenerator":
				case "clanFactory":
				case "ironGenerator":
				case "productGenerator":
				case "stoneGenerator":
				case "woodGenerator":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		/// <summary>
		/// Built on is_ResGeneratorDef, so adding a name to that switch also widens this cast.
		/// </summary>
		public static object as_ResGeneratorDef(object value) {
			if (global::rambo.CastTools.is_ResGeneratorDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Storage family: player storages, clan storages, both headquarters kinds and safeBox. The
		/// comparison is exact, so "WoodStorage", for example, returns false.
		/// </summary>
		public static bool is_ResourceStorageBaseDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "bucksStorage":
				case "clanAmmoStorage":
				case "clanBucksStorage":
				case "clanHeadquarters":
				case "clanIronStorage":
				case "clanJewelStorage":
				case "clanProductStorage":
				case "clanStoneStorage":
				case "clanWoodStorage":
				case "headquarters":
				case "ironStorage":
				case "productStorage":
				case "safeBox":
				case "stoneStorage":
				case "woodStorage":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_ResourceStorageBaseDef(object value) {
			if (global::rambo.CastTools.is_ResourceStorageBaseDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Throws unless the type is exactly "clanHeadquarters". The plain "headquarters" type
		/// fails here, even though both types pass is_ResourceStorageBaseDef.
		/// </summary>
		public static object to_ClanHeadquartersDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "clanHeadquarters")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a ClanHeadquartersDef");
		}
		
		
		public static object as_HeadquartersDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "headquarters")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object to_HeadquartersDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "headquarters")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a HeadquartersDef");
		}
		
		
		/// <summary>
		/// Three rocket launcher names, each of which is also in the is_TowerDef list.
		/// </summary>
		public static bool is_RocketLauncherDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "carrierRocketLauncher":
				case "clanRocketLauncher":
				case "rocketLauncher":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_RocketLauncherDef(object value) {
			if (global::rambo.CastTools.is_RocketLauncherDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Accepts clanBigMortar together with the two tesla tower names; all three are also towers
		/// under is_TowerDef.
		/// </summary>
		public static bool is_TeslaTowerDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "clanBigMortar":
				case "clanTeslaTower":
				case "teslaTower":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_TeslaTowerDef(object value) {
			if (global::rambo.CastTools.is_TeslaTowerDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		public static bool is_MachineGunDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "clanMachinegun":
				case "machinegun":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_MachineGunDef(object value) {
			if (global::rambo.CastTools.is_MachineGunDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Accepts carrierFlamethrower along with the acid guns.
		/// </summary>
		public static bool is_AcidGunDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "acidGun":
				case "carrierFlamethrower":
				case "clanAcidGun":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_AcidGunDef(object value) {
			if (global::rambo.CastTools.is_AcidGunDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// The widest weapon set. Every name accepted by is_RocketLauncherDef, is_TeslaTowerDef,
		/// is_MachineGunDef and is_AcidGunDef also appears here, plus cannons, mortars, sniper
		/// towers, the laser gun and the rail gun.
		/// </summary>
		public static bool is_TowerDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "acidGun":
				case "bigCannon":
				case "cannon":
				case "carrierCannon":
				case "carrierFlamethrower":
				case "carrierRocketLauncher":
				case "clanAcidGun":
				case "clanBigCannon":
				case "clanBigMortar":
				case "clanCannon":
				case "clanLaserGun":
				case "clanMachinegun":
				case "clanMortar":
				case "clanRailGun":
				case "clanRocketLauncher":
				case "clanSniperTower":
				case "clanTeslaTower":
				case "machinegun":
				case "mortar":
				case "rocketLauncher":
				case "sniperTower":
				case "teslaTower":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_TowerDef(object value) {
			if (global::rambo.CastTools.is_TowerDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Two mine names; neither is in the is_TowerDef list.
		/// </summary>
		public static bool is_MineDef(object value) {
			object hack_value = global::haxe.lang.Runtime.getField(value, "type", 1292432058, true);
			string hack_string = global::haxe.lang.Runtime.toString(hack_value);
			
			switch (hack_string) {
				case "bigMine":
				case "smallMine":
				{
					return true;
				}
				
				
				default:
				{
					return false;
				}
				
			}
		}
		
		
		public static object as_MineDef(object value) {
			if (global::rambo.CastTools.is_MineDef(value)) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Throwing form of is_MineDef, with the message "Not a MineDef".
		/// </summary>
		public static object to_MineDef(object value) {
			if (global::rambo.CastTools.is_MineDef(value)) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a MineDef");
		}
		
		
		public static object as_BlackMarketDef(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true)), "blackMarket")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Unlike the tests above, this one reads cellId and looks up "GlobalMapCellDef." + cellId
		/// in defTypeRegistry. It passes when the stored name is "GlobalMapCellMineDef"; for
		/// example, cellId c7 is looked up under the key GlobalMapCellDef.c7.
		/// </summary>
		public static object as_MineMapCell(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("GlobalMapCellDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true))))), "GlobalMapCellMineDef")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Looks up "MapItemDef." + defId and requires the registered name "ResGeneratorDef". The
		/// object's own type field is not read, so the object needs a defId rather than a type.
		/// </summary>
		public static object as_ResGenerator(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "ResGeneratorDef")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object as_HeroTomb(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "HeroTombDef")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Throwing form: a defId whose registered name is not "HeroPlaceDef" raises "Not a
		/// HeroPlace".
		/// </summary>
		public static object to_HeroPlace(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "HeroPlaceDef")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a HeroPlace");
		}
		
		
		public static object as_MercenaryCenter(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "MercenaryCenterDef")) {
				return value;
			}
			
			return null;
		}
		
		
		public static object as_TrainingGround(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "TrainingGroundDef")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Uses the same lookup as as_TrainingGround, but a mismatch throws instead of returning
		/// null.
		/// </summary>
		public static object to_TrainingGround(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "TrainingGroundDef")) {
				return value;
			}
			
			throw global::haxe.lang.HaxeException.wrap("Not a TrainingGround");
		}
		
		
		public static object as_BuildersBase(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "BuildersBaseDef")) {
				return value;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Registry-based counterpart of as_HeadquartersDef: that function reads type, while this
		/// one reads defId and checks the registry.
		/// </summary>
		public static object as_Headquarters(object value) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))))), "HeadquartersDef")) {
				return value;
			}
			
			return null;
		}
		
	}
}
