/*
 * A mutable integer point with public x and y. The constructor takes objects, so a caller can pass
 * any runtime value or nothing; values are converted with Runtime.toInt. The remaining members let
 * the runtime read and write x and y dynamically by matching the hash argument, and list the two
 * names for reflection. Integer coordinates keep positions exact under repeated arithmetic, unlike
 * the double-based Vec2f.
 */
namespace rambo.battle {
	/// <summary>
	/// Integer point of the battle map, in sub-units (8 per map cell) inside the simulation.
	/// </summary>
	public class Vec2 : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips the shared constructor body; x and y still hold the C# default of 0.
		/// </summary>
		public Vec2(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Vec2(object x, object y) {
			global::rambo.battle.Vec2.__hx_ctor_rambo_battle_Vec2(this, x, y);
		}
		
		
		public static void __hx_ctor_rambo_battle_Vec2(global::rambo.battle.Vec2 __hx_this, object x, object y) {
			// Both coordinates are optional and default to 0.
			__hx_this.x = ( (x == null) ) ? (0) : (global::haxe.lang.Runtime.toInt(x));
			__hx_this.y = ( (y == null) ) ? (0) : (global::haxe.lang.Runtime.toInt(y));
		}
		
		
		public int x;
		
		public int y;
		
		/// <summary>
		/// Float writes truncate toward zero: setting x to -2.7 stores -2, while the call still
		/// returns -2.7.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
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
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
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
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Coordinates come back boxed as objects. __hx_getField_f gives the same values widened to
		/// double.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 120:
				{
					return this.x;
				}
				
				
				case 121:
				{
					return this.y;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 120:
				{
					return ((double) (this.x) );
				}
				
				
				case 121:
				{
					return ((double) (this.y) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// y is pushed before x, and both come ahead of inherited names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("y");
			baseArr.push("x");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
