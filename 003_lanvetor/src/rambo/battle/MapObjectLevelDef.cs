/*
 * Holds the data of one map object level. Fields are filled by name through the __hx_setField
 * methods, and MapObjectDef.init later multiplies health and damage by 100 in place. duration,
 * burstLength, prefab and states pass through unchanged. The numeric setters and getters cover
 * only the four int fields.
 */
namespace rambo.battle {
	/// <summary>
	/// One level of a map object: its prefab, the prefabs of its states and its battle numbers.
	/// </summary>
	public class MapObjectLevelDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips __hx_ctor_rambo_battle_MapObjectLevelDef; the numbers still start at 0 as C#
		/// defaults, and prefab and states stay null.
		/// </summary>
		public MapObjectLevelDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MapObjectLevelDef() {
			global::rambo.battle.MapObjectLevelDef.__hx_ctor_rambo_battle_MapObjectLevelDef(this);
		}
		
		
		/// <summary>
		/// All four numbers start at 0, so a level whose values are never set adds no health or
		/// damage after scaling.
		/// </summary>
		public static void __hx_ctor_rambo_battle_MapObjectLevelDef(global::rambo.battle.MapObjectLevelDef __hx_this) {
			__hx_this.burstLength = 0;
			__hx_this.duration = 0;
			__hx_this.damage = 0;
			__hx_this.health = 0;
		}
		
		
		public string prefab;
		
		public global::haxe.ds.StringMap states;
		
		/// <summary>
		/// Holds whole points before MapObjectDef.init runs and hundredths after, so code reading
		/// it must know whether init has already run.
		/// </summary>
		public int health;
		
		public int damage;
		
		public int duration;
		
		public int burstLength;
		
		/// <summary>
		/// Only the int fields can be set from a double; the cast truncates, so 12.7 stores 12.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 2097555612:
				{
					this.health = ((int) (value) );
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
				
				
				case 61716134:
				{
					this.burstLength = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// states must be a StringMap or null, or the cast throws; its contents are not checked
		/// here.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					this.prefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 100391234:
				{
					this.states = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = global::haxe.lang.Runtime.toInt(value);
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
				
				
				case 61716134:
				{
					this.burstLength = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the stored values as they stand, which after MapObjectDef.init are the scaled
		/// health and damage.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					return this.prefab;
				}
				
				
				case 100391234:
				{
					return this.states;
				}
				
				
				case 2097555612:
				{
					return this.health;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 344854356:
				{
					return this.duration;
				}
				
				
				case 61716134:
				{
					return this.burstLength;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 2097555612:
				{
					return ((double) (this.health) );
				}
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				case 344854356:
				{
					return ((double) (this.duration) );
				}
				
				
				case 61716134:
				{
					return ((double) (this.burstLength) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds this class's names, last declared first, before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("burstLength");
			baseArr.push("duration");
			baseArr.push("damage");
			baseArr.push("health");
			baseArr.push("states");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
