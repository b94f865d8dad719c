/*
 * Holds where a path segment enters an object box, as the integer fraction dt/dr with an isInside
 * flag, plus two shared results for the fixed cases of already inside and no hit. Its fields can
 * also be read and written by name through the runtime's dynamic access, which switches on the
 * name's hash and passes any other name to the base object.
 */
namespace rambo.battle {
	/// <summary>
	/// Where a path segment enters an object box, as the fraction dt/dr of the segment. Fractions
	/// are compared by cross-multiplying, so dr stays positive for real hits.
	/// </summary>
	public class HitResult : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Sets nothing, so dt, dr and isInside keep their defaults of 0, 0 and false.
		/// </summary>
		public HitResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HitResult(int dt, int dr, object isInside) {
			global::rambo.battle.HitResult.__hx_ctor_rambo_battle_HitResult(this, dt, dr, isInside);
		}
		
		
		public static void __hx_ctor_rambo_battle_HitResult(global::rambo.battle.HitResult __hx_this, int dt, int dr, object isInside) {
			__hx_this.dt = dt;
			__hx_this.dr = dr;
			// A null isInside counts as false, so callers may give only dt and dr.
			__hx_this.isInside = ( (isInside == null) ) ? (false) : (global::haxe.lang.Runtime.toBool(isInside));
		}
		
		
		public int dt;
		
		public int dr;
		
		public bool isInside;
		
		/// <summary>
		/// The unit already stands inside the box: entry fraction 0/1, nearer than any other hit.
		/// </summary>
		public static global::rambo.battle.HitResult inside = new global::rambo.battle.HitResult(0, 1, true);
		
		/// <summary>
		/// No hit: 1/0 never compares below another fraction, so it never replaces the closest one.
		/// </summary>
		public static global::rambo.battle.HitResult failed = new global::rambo.battle.HitResult(1, 0, false);
		
		
		/// <summary>
		/// Only dt and dr have a double form; isInside, a bool, is set through __hx_setField
		/// instead. The double is cast to int, which truncates, so 2.9 stores 2.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 22416:
				{
					this.dt = ((int) (value) );
					return value;
				}
				
				
				case 22414:
				{
					this.dr = ((int) (value) );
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
				case 22416:
				{
					// Runtime.toInt turns the dynamic value, such as a boxed number, into the int
					// the field needs.
					this.dt = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 22414:
				{
					this.dr = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1984551814:
				{
					this.isInside = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 22416:
				{
					return this.dt;
				}
				
				
				case 22414:
				{
					return this.dr;
				}
				
				
				case 1984551814:
				{
					return this.isInside;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns dt and dr widened to double; any other name, isInside included, goes to the
		/// base.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 22416:
				{
					return ((double) (this.dt) );
				}
				
				
				case 22414:
				{
					return ((double) (this.dr) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds this class's three field names ahead of those the base adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("isInside");
			baseArr.push("dr");
			baseArr.push("dt");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
