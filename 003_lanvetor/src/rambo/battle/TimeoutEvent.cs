/*
 * Holds one scheduled callback. The constructor takes the firing time, the function and the
 * handle, and stores them without checks. The fields are also open to the runtime's dynamic access
 * by hash, with at and id on the numeric paths.
 */
namespace rambo.battle {
	/// <summary>
	/// One pending entry of State.timeout: fn runs once the simulation time reaches at. id is the
	/// handle clearTimeout takes.
	/// </summary>
	public class TimeoutEvent : global::haxe.lang.HxObject {
		
		public TimeoutEvent(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public TimeoutEvent(int at, global::haxe.lang.Function fn, int id) {
			global::rambo.battle.TimeoutEvent.__hx_ctor_rambo_battle_TimeoutEvent(this, at, fn, id);
		}
		
		
		/// <summary>
		/// The values are stored exactly as given: nothing here checks fn for null, checks at
		/// against the current time, or makes sure id is unique.
		/// </summary>
		public static void __hx_ctor_rambo_battle_TimeoutEvent(global::rambo.battle.TimeoutEvent __hx_this, int at, global::haxe.lang.Function fn, int id) {
			__hx_this.at = at;
			__hx_this.fn = fn;
			__hx_this.id = id;
		}
		
		
		public int at;
		
		public global::haxe.lang.Function fn;
		
		public int id;
		
		/// <summary>
		/// at and id are truncated from double, so an at of 1500.9 stores 1500, and the original
		/// double is returned.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 21747:
				{
					this.at = ((int) (value) );
					return value;
				}
				
				
				case 23515:
				{
					this.id = ((int) (value) );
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
				case 21747:
				{
					this.at = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// fn has no numeric path. It is cast to Function, so a value of another type
				// throws InvalidCastException.
				case 22856:
				{
					this.fn = ((global::haxe.lang.Function) (value) );
					return value;
				}
				
				
				case 23515:
				{
					this.id = global::haxe.lang.Runtime.toInt(value);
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
				case 21747:
				{
					return this.at;
				}
				
				
				case 22856:
				{
					return this.fn;
				}
				
				
				case 23515:
				{
					return this.id;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only at and id can be read as doubles here, and fn falls through to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 21747:
				{
					return ((double) (this.at) );
				}
				
				
				case 23515:
				{
					return ((double) (this.id) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Pushes id, fn and at in that order, then the base class appends its names after them.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("id");
			baseArr.push("fn");
			baseArr.push("at");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
