namespace rambo.battle {
	/// <summary>
	/// Point in map cells, as the event handler receives it (sub-units divided by 8).
	/// </summary>
	public class Vec2f : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Bypasses __hx_ctor_rambo_battle_Vec2f; x and y keep the default 0.0.
		/// </summary>
		public Vec2f(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Vec2f(object x, object y) {
			global::rambo.battle.Vec2f.__hx_ctor_rambo_battle_Vec2f(this, x, y);
		}
		
		
		public static void __hx_ctor_rambo_battle_Vec2f(global::rambo.battle.Vec2f __hx_this, object x, object y) {
			__hx_this.x = ( (x == null) ) ? (0.0) : (global::haxe.lang.Runtime.toDouble(x));
			__hx_this.y = ( (y == null) ) ? (0.0) : (global::haxe.lang.Runtime.toDouble(y));
		}
		
		
		public double x;
		
		public double y;
		
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 120:
				{
					// The value is stored unchanged, unlike in Vec2: writing 2.7 keeps 2.7.
					this.x = ((double) (value) );
					return value;
				}
				
				
				case 121:
				{
					this.y = ((double) (value) );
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
					this.x = global::haxe.lang.Runtime.toDouble(value);
					return value;
				}
				
				
				case 121:
				{
					this.y = global::haxe.lang.Runtime.toDouble(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Boxes the double, so callers get the exact fractional value.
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
		/// y before x, then inherited names, matching Vec2's order.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("y");
			baseArr.push("x");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
