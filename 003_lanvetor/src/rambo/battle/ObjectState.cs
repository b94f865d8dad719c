/*
 * Describes one map object placed in a battle. MapObjectDef_ctor__Fun receives an instance,
 * together with the def and an id, when it builds an entity. Fields are set and read by name
 * through the Haxe runtime, with ints converted by Runtime.toInt and strings by Runtime.toString.
 * A fresh instance starts at level 0 with health -1.
 */
namespace rambo.battle {
	/// <summary>
	/// A map object in the battle input: its map item id, def, level, state id, map cell and starting
	/// health in ten-thousandths (negative for full health).
	/// </summary>
	public class ObjectState : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips __hx_ctor_rambo_battle_ObjectState, so health stays 0 here instead of -1 and does
		/// not carry the full-health meaning.
		/// </summary>
		public ObjectState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ObjectState() {
			global::rambo.battle.ObjectState.__hx_ctor_rambo_battle_ObjectState(this);
		}
		
		
		/// <summary>
		/// Only health and level get explicit starting values; id, x and y are 0, and def and state
		/// stay null until set.
		/// </summary>
		public static void __hx_ctor_rambo_battle_ObjectState(global::rambo.battle.ObjectState __hx_this) {
			// A negative health means the object starts whole.
			__hx_this.health = -1;
			__hx_this.level = 0;
		}
		
		
		public int id;
		
		public string def;
		
		public int level;
		
		public string state;
		
		public int x;
		
		public int y;
		
		public int health;
		
		/// <summary>
		/// Covers id, level, x, y and health. The cast truncates toward zero, so a health of -0.5
		/// stores 0, which no longer counts as full health.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 23515:
				{
					this.id = ((int) (value) );
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = ((int) (value) );
					return value;
				}
				
				
				case 120:
				{
					this.x = ((int) (value) );
					return value;
				}
				
				
				case 121:
				{
					this.y = ((int) (value) );
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Also sets the string fields def and state, converting the value with Runtime.toString.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 23515:
				{
					this.id = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 4995525:
				{
					this.def = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 67859985:
				{
					this.state = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 120:
				{
					this.x = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 121:
				{
					this.y = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns ints boxed as objects, so health reads back as -1 until a value is set.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 23515:
				{
					return this.id;
				}
				
				
				case 4995525:
				{
					return this.def;
				}
				
				
				case 1919096196:
				{
					return this.level;
				}
				
				
				case 67859985:
				{
					return this.state;
				}
				
				
				case 120:
				{
					return this.x;
				}
				
				
				case 121:
				{
					return this.y;
				}
				
				
				case 2097555612:
				{
					return this.health;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 23515:
				{
					return ((double) (this.id) );
				}
				
				
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				case 120:
				{
					return ((double) (this.x) );
				}
				
				
				case 121:
				{
					return ((double) (this.y) );
				}
				
				
				case 2097555612:
				{
					return ((double) (this.health) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists the fields from health back to id before the base class adds its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("health");
			baseArr.push("y");
			baseArr.push("x");
			baseArr.push("state");
			baseArr.push("level");
			baseArr.push("def");
			baseArr.push("id");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
