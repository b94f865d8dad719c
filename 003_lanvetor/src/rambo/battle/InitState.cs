/*
 * Holds the battle's starting data as plain fields, written and read by field name through the
 * __hx_ members. The setup gives every collection a new empty container and both icons an empty
 * string, while mapId starts null. Reading or writing a collection replaces or returns that
 * container itself. Any hash not matched goes to the base class.
 */
namespace rambo.battle {
	/// <summary>
	/// The starting state of a battle: map, random seed, energy in hundredths, attacking squads, map
	/// objects, defending heroes, action levels and the perks of both sides.
	/// </summary>
	public class InitState : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips the setup, so unlike with the plain constructor the collections and icons stay
		/// null.
		/// </summary>
		public InitState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public InitState() {
			global::rambo.battle.InitState.__hx_ctor_rambo_battle_InitState(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_InitState(global::rambo.battle.InitState __hx_this) {
			__hx_this.defenceFlagIcon = "";
			__hx_this.attackFlagIcon = "";
			__hx_this.defenderPerks = new global::haxe.ds.StringMap();
			__hx_this.attackerPerks = new global::haxe.ds.StringMap();
			__hx_this.actions = new global::haxe.ds.StringMap();
			__hx_this.heroes = new global::haxe.root.Array();
			__hx_this.objects = new global::haxe.root.Array();
			__hx_this.squads = new global::haxe.root.Array();
			__hx_this.energy = 0;
			__hx_this.seed = 0;
		}
		
		
		public string mapId;
		
		public int seed;
		
		/// <summary>
		/// Counted in hundredths, so 250 stands for 2.5.
		/// </summary>
		public int energy;
		
		public global::haxe.root.Array squads;
		
		public global::haxe.root.Array objects;
		
		public global::haxe.root.Array heroes;
		
		public global::haxe.ds.StringMap actions;
		
		public global::haxe.ds.StringMap attackerPerks;
		
		public global::haxe.ds.StringMap defenderPerks;
		
		public string attackFlagIcon;
		
		public string defenceFlagIcon;
		
		/// <summary>
		/// Only seed and energy accept a double, truncated toward zero, so 12.9 becomes 12.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1280345457:
				{
					this.seed = ((int) (value) );
					return value;
				}
				
				
				case 2067310792:
				{
					this.energy = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The lists and maps are cast, which throws for a value of another type. Assigning one
		/// replaces the empty container made in setup.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 52439447:
				{
					this.mapId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1280345457:
				{
					this.seed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2067310792:
				{
					this.energy = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1492251769:
				{
					this.squads = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 38758612:
				{
					this.objects = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 138740456:
				{
					this.heroes = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 1731068925:
				{
					this.actions = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1156406608:
				{
					this.attackerPerks = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 821415842:
				{
					this.defenderPerks = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 2078680365:
				{
					this.attackFlagIcon = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 667585781:
				{
					this.defenceFlagIcon = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Every field, including the maps and lists, is returned as the stored object, and seed
		/// and energy come back boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 52439447:
				{
					return this.mapId;
				}
				
				
				case 1280345457:
				{
					return this.seed;
				}
				
				
				case 2067310792:
				{
					return this.energy;
				}
				
				
				case 1492251769:
				{
					return this.squads;
				}
				
				
				case 38758612:
				{
					return this.objects;
				}
				
				
				case 138740456:
				{
					return this.heroes;
				}
				
				
				case 1731068925:
				{
					return this.actions;
				}
				
				
				case 1156406608:
				{
					return this.attackerPerks;
				}
				
				
				case 821415842:
				{
					return this.defenderPerks;
				}
				
				
				case 2078680365:
				{
					return this.attackFlagIcon;
				}
				
				
				case 667585781:
				{
					return this.defenceFlagIcon;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only seed and energy can be read as doubles; other names fall through to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1280345457:
				{
					return ((double) (this.seed) );
				}
				
				
				case 2067310792:
				{
					return ((double) (this.energy) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds the field names, last declared first, before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("defenceFlagIcon");
			baseArr.push("attackFlagIcon");
			baseArr.push("defenderPerks");
			baseArr.push("attackerPerks");
			baseArr.push("actions");
			baseArr.push("heroes");
			baseArr.push("objects");
			baseArr.push("squads");
			baseArr.push("energy");
			baseArr.push("seed");
			baseArr.push("mapId");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
