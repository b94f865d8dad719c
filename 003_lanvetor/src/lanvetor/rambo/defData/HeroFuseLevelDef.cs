/*
 * Builds a read-only view of one fusion level from a loosely typed object. The constructor tests
 * each key with Reflect.hasField and converts only the keys that are present. Absent keys leave
 * the ints at 0 and the references at null. Nested values are turned into typed views through
 * ViewTools: materials becomes a dictionary of dictionaries, restriction becomes a
 * RestrictionsDef, and tombReward becomes a flat string-to-int dictionary. Nothing after the
 * constructor changes a field, and the getters only hand the stored values out.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// One fusion level of heroes: its cost in bucks and materials, the restriction on it and the death cooldown.
	/// </summary>
	public class HeroFuseLevelDef {
		public HeroFuseLevelDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "bucksCost")) {
				this._bucksCost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "bucksCost", 623346501, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "materials")) {
				// materials is converted in two levels. The outer toDict keeps each key as text
				// and hands each value to an inner toDict, which also keeps its keys and turns
				// every leaf into an int with Runtime.toInt. For example, an entry a holding b
				// with 3 becomes an inner dictionary under a that maps b to 3.
				this._materials = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "materials", 537638380, true), (string k) => k, (object y) => global::lanvetor.ViewTools.toDict(y, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>)), default(global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "consumables")) {
				// consumables is stored as the raw object with no conversion, so callers have to
				// inspect its shape themselves.
				this._consumables = global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// ViewTools.toView wraps the nested object using the given factory, which builds a
				// RestrictionsDef from it.
				this._restriction = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.defData.RestrictionsDef>(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true), o => new global::lanvetor.rambo.defData.RestrictionsDef(o));
			}
			if (global::haxe.root.Reflect.hasField(value, "deathCooldown")) {
				this._deathCooldown = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "deathCooldown", 723708671, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "tombReward")) {
				// tombReward is one level deep: text keys map to ints converted with
				// Runtime.toInt.
				this._tombReward = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "tombReward", 499873055, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
		}
		
		
		/// <summary>
		/// This stays 0 when bucksCost was absent, which cannot be told apart from an explicit 0.
		/// </summary>
		protected int _bucksCost;
		
		public int bucksCost {
			get {
				return this._bucksCost;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> _materials;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> materials {
			get {
				return this._materials;
			}
		}
		
		
		protected object _consumables;
		
		public object consumables {
			get {
				return this._consumables;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._restriction;
			}
		}
		
		
		protected int _deathCooldown;
		
		public int deathCooldown {
			get {
				return this._deathCooldown;
			}
		}
		
		
		/// <summary>
		/// This stays null when the tombReward key was absent.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _tombReward;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> tombReward {
			get {
				return this._tombReward;
			}
		}
		
		
	}
}
