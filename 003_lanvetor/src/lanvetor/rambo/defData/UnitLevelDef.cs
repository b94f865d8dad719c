/*
 * Reads one level's figures for a unit from a dynamic object. The nested buyCost object is copied
 * into a Dictionary keyed by its field names. damage, health and trainDuration are required and
 * truncated to int, heal is optional, and an optional upgrade object is parsed into an UpgradeDef.
 * Each value is set once in the constructor and exposed through a read-only property backed by a
 * protected getter.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class UnitLevelDef {
		
		public UnitLevelDef(object value) {
			// buyCost is read without a presence check. Reflect.fields lists the nested object's
			// keys, and each value goes through toInt. For example, {a: 100, b: 5} becomes two
			// entries, a→100 and b→5, and an object with no fields yields an empty dictionary
			// rather than null.
			object costValues = global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true);
			this._buyCost = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int i = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(costValues);
				while (( i < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(i));
					 // i is advanced before Add, so the loop still moves to the next index.
					 // Dictionary.Add throws ArgumentException if the same key is added twice.
					 ++i;
					this._buyCost.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(costValues, key)));
				}
				
			}
			
			// getField_f returns a double and the cast truncates toward zero, so 99.7 becomes 99.
			// health and trainDuration are handled the same way.
			this._damage = ((int) (global::haxe.lang.Runtime.getField_f(value, "damage", 501518447, true)) );
			if (global::haxe.root.Reflect.hasField(value, "heal")) {
				this._heal = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true));
			}
			
			this._health = ((int) (global::haxe.lang.Runtime.getField_f(value, "health", 2097555612, true)) );
			this._trainDuration = ((int) (global::haxe.lang.Runtime.getField_f(value, "trainDuration", 658794300, true)) );
			if (global::haxe.root.Reflect.hasField(value, "upgrade")) {
				// The UpgradeDef is built only when the key exists. Without it the upgrade
				// property returns null, so callers must test for null before using it.
				this._upgrade = new global::lanvetor.rambo.defData.UpgradeDef(global::haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.UpgradeDef upgrade {
			get {
				return this._get_upgrade();
			}
			
		}
		
		
		public int trainDuration {
			get {
				return this._get_trainDuration();
			}
			
		}
		
		
		public int health {
			get {
				return this._get_health();
			}
			
		}
		
		
		public global::System.Nullable<int> heal {
			get {
				return this._get_heal();
			}
			
		}
		
		
		public int damage {
			get {
				return this._get_damage();
			}
			
		}
		
		
		/// <summary>
		/// The property returns the stored dictionary itself, so any change a caller makes to it is
		/// seen by every other reader of this level.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> buyCost {
			get {
				return this._get_buyCost();
			}
			
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_buyCost() {
			return this._buyCost;
		}
		
		
		protected int _get_damage() {
			return this._damage;
		}
		
		
		protected global::System.Nullable<int> _get_heal() {
			return this._heal;
		}
		
		
		protected int _get_health() {
			return this._health;
		}
		
		
		protected int _get_trainDuration() {
			return this._trainDuration;
		}
		
		
		protected global::lanvetor.rambo.defData.UpgradeDef _get_upgrade() {
			return this._upgrade;
		}
		
		
		 protected global::System.Collections.Generic.Dictionary<string, int> _buyCost;
		
		 protected int _damage;
		
		 protected global::System.Nullable<int> _heal;
		
		 protected int _health;
		
		 protected int _trainDuration;
		
		 protected global::lanvetor.rambo.defData.UpgradeDef _upgrade;
		
	}
}
