/*
 * Turns the battleEnd reply into a fixed snapshot. Only the rating is always read, and the
 * resource and reputation maps, chest, consumables and hero parts are read only when present.
 * There is no Dispatch and there are no events, so the object never changes after construction.
 */
namespace lanvetor.rambo.modules.battleModule {
	/// <summary>
	/// The reward the battleEnd command returns: the rating always, and the resources, reputation,
	/// chest, consumables and hero parts won, each null when not won.
	/// </summary>
	public class EndBattleResult {
		/// <summary>
		/// The rating is read as a double and cast to int, which truncates toward zero, so 12.9
		/// becomes 12.
		/// </summary>
		public EndBattleResult(object value) {
			this._rating = ((int) (global::haxe.lang.Runtime.getField_f(value, "rating", 998913053, true)) );
			if (haxe.root.Reflect.hasField(value, "resources")) {
				// Both the resources and reputation maps are converted by toIntDictionary, so
				// their amounts get the same truncation.
				this._resources = global::lanvetor.rambo.modules.battleModule.EndBattleResult.toIntDictionary(global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "reputation")) {
				this._reputation = global::lanvetor.rambo.modules.battleModule.EndBattleResult.toIntDictionary(global::haxe.lang.Runtime.getField(value, "reputation", 1779036217, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "chest")) {
				this._chest = new global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "consumables")) {
				// Consumables are parsed with the same EndBattleResult_chest type that is used for
				// the chest.
				this._consumables = new global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest(global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
		}
		
		
		public int rating {
			get {
				return this._rating;
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, int> resources {
			get {
				return this._resources;
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, int> reputation {
			get {
				return this._reputation;
			}
		}
		
		
		public global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest chest {
			get {
				return this._chest;
			}
		}
		
		
		public global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest consumables {
			get {
				return this._consumables;
			}
		}
		
		
		public global::lanvetor.rambo.gameData.AddHeroPartsClientResult heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
		protected int _rating;
		
		protected global::System.Collections.Generic.Dictionary<string, int> _resources;
		
		protected global::System.Collections.Generic.Dictionary<string, int> _reputation;
		
		protected global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest _chest;
		
		protected global::lanvetor.rambo.modules.battleModule.EndBattleResult_chest _consumables;
		
		protected global::lanvetor.rambo.gameData.AddHeroPartsClientResult _heroPart;
		
		/// <summary>
		/// An object of amounts by id, in its key order; amounts are truncated to int.
		/// </summary>
		public static global::System.Collections.Generic.Dictionary<string, int> toIntDictionary(object value) {
			// Walks the object's field names and stores each value as a truncated int. For
			// example, {gold: 12.7, wood: 3} yields gold 12 and wood 3. An object with no fields
			// gives an empty dictionary.
			global::System.Collections.Generic.Dictionary<string, int> ret = new global::System.Collections.Generic.Dictionary<string, int>();
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(value);
			int i = 0;
			while (( i < keys.length )) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(i++));
				// Assigning through the indexer overwrites rather than throws if a key repeats.
				ret[key] = ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(value, key))) );
			}
			
			return ret;
		}
		
	}
}
