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
				// Skill rarity to the materials the fusion takes for it, material id to count.
				object byRarity = global::haxe.lang.Runtime.getField(value, "materials", 537638380, true);
				this._materials = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>>();
				global::haxe.root.Array rarities = global::haxe.root.Reflect.fields(byRarity);
				for (int i = 0; i < rarities.length; i++) {
					string rarity = global::haxe.lang.Runtime.toString(rarities.__get(i));
					object counts = global::haxe.root.Reflect.field(byRarity, rarity);
					global::System.Collections.Generic.Dictionary<string, int> materials = new global::System.Collections.Generic.Dictionary<string, int>();
					global::haxe.root.Array ids = global::haxe.root.Reflect.fields(counts);
					for (int j = 0; j < ids.length; j++) {
						string id = global::haxe.lang.Runtime.toString(ids.__get(j));
						materials.Add(id, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(counts, id)));
					}
					this._materials.Add(rarity, materials);
				}
			}
			if (global::haxe.root.Reflect.hasField(value, "consumables")) {
				this._consumables = global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				this._restriction = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.defData.RestrictionsDef>(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true), o => new global::lanvetor.rambo.defData.RestrictionsDef(o));
			}
			if (global::haxe.root.Reflect.hasField(value, "deathCooldown")) {
				this._deathCooldown = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "deathCooldown", 723708671, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "tombReward")) {
				this._tombReward = global::haxe.lang.Runtime.getField(value, "tombReward", 499873055, true);
			}
		}
		
		
		protected int _bucksCost;
		
		public int bucksCost {
			get {
				return this._bucksCost;
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> _materials;
		
		public global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>> materials {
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
		
		
		protected double _deathCooldown;
		
		public double deathCooldown {
			get {
				return this._deathCooldown;
			}
		}
		
		
		protected object _tombReward;
		
		public object tombReward {
			get {
				return this._tombReward;
			}
		}
		
		
	}
}
