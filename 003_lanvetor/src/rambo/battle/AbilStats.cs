/*
 * Holds the per-battle numbers of one action and lets them be read and written by name through the
 * haxe dynamic field calls. The constructor that takes a level sets damage, duration, cooldown,
 * cooldownInc and count to 0 and creates two empty int-keyed maps. The empty-object constructor
 * skips all of that. The field switches route a set or get by its hash to the matching field and
 * pass any unknown one to the base class, and the name list reports the same eight fields.
 */
namespace rambo.battle {
	/// <summary>
	/// An action as this battle has it: its level, its numbers (percentage bonuses until State
	/// computes them from the level def) and, per argument, the next cast time and the casts so far.
	/// </summary>
	public class AbilStats : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves every number at 0 and both maps null; the maps must be assigned before anything
		/// reads nextCasts or castCount.
		/// </summary>
		public AbilStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public AbilStats(int level) {
			// All setup lives in the static initializer below.
			global::rambo.battle.AbilStats.__hx_ctor_rambo_battle_AbilStats(this, level);
		}
		
		
		/// <summary>
		/// level is the only input; every other number starts at 0 and is filled in later by other
		/// code.
		/// </summary>
		public static void __hx_ctor_rambo_battle_AbilStats(global::rambo.battle.AbilStats __hx_this, int level) {
			__hx_this.castCount = new global::haxe.ds.IntMap();
			__hx_this.nextCasts = new global::haxe.ds.IntMap();
			__hx_this.count = 0;
			__hx_this.cooldownInc = 0;
			__hx_this.cooldown = 0;
			__hx_this.duration = 0;
			__hx_this.damage = 0;
			__hx_this.level = level;
		}
		
		
		public int level;
		
		public int damage;
		
		public int duration;
		
		public int cooldown;
		
		public int cooldownInc;
		
		public int count;
		
		public global::haxe.ds.IntMap nextCasts;
		
		public global::haxe.ds.IntMap castCount;
		
		/// <summary>
		/// Float path of a dynamic set: the double is cast to int, which drops the fraction, so 2.9
		/// is stored as 2 and -2.9 as -2. The two maps have no case here and go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					this.level = ((int) (value) );
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((int) (value) );
					return value;
				}
				
				
				case 344854356:
				{
					this.duration = ((int) (value) );
					return value;
				}
				
				
				case 2040679339:
				{
					this.cooldown = ((int) (value) );
					return value;
				}
				
				
				case 1004393971:
				{
					this.cooldownInc = ((int) (value) );
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object path of a dynamic set: numbers go through Runtime.toInt, while a map value is
		/// cast straight to IntMap. A value of another type throws InvalidCastException, and null
		/// is stored as it is.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					this.level = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 344854356:
				{
					this.duration = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2040679339:
				{
					this.cooldown = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1004393971:
				{
					this.cooldownInc = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1751507681:
				{
					this.nextCasts = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 747880848:
				{
					this.castCount = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the int fields boxed and the maps as the same objects, so changes made through a
		/// returned map reach this object.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					return this.level;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 344854356:
				{
					return this.duration;
				}
				
				
				case 2040679339:
				{
					return this.cooldown;
				}
				
				
				case 1004393971:
				{
					return this.cooldownInc;
				}
				
				
				case 1248019663:
				{
					return this.count;
				}
				
				
				case 1751507681:
				{
					return this.nextCasts;
				}
				
				
				case 747880848:
				{
					return this.castCount;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The same int fields as doubles; asking this path for either map goes to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				case 344854356:
				{
					return ((double) (this.duration) );
				}
				
				
				case 2040679339:
				{
					return ((double) (this.cooldown) );
				}
				
				
				case 1004393971:
				{
					return ((double) (this.cooldownInc) );
				}
				
				
				case 1248019663:
				{
					return ((double) (this.count) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds this class's eight names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("castCount");
			baseArr.push("nextCasts");
			baseArr.push("count");
			baseArr.push("cooldownInc");
			baseArr.push("cooldown");
			baseArr.push("duration");
			baseArr.push("damage");
			baseArr.push("level");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
