/*
 * Records one squad's losses for a battle result and exposes units and hero to the runtime's
 * dynamic field access. The typed constructor starts with zero units and no hero cell, while the
 * EmptyObject constructor leaves both at their C# defaults.
 */
namespace rambo.battle {
	/// <summary>
	/// What a squad lost: the number of dead units, and the map cell where its hero died (null while
	/// the hero lives).
	/// </summary>
	public class SquadLosses : global::haxe.lang.HxObject {
		
		public SquadLosses(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadLosses() {
			global::rambo.battle.SquadLosses.__hx_ctor_rambo_battle_SquadLosses(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_SquadLosses(global::rambo.battle.SquadLosses __hx_this) {
			__hx_this.hero = null;
			__hx_this.units = 0;
		}
		
		
		public int units;
		
		public global::rambo.battle.Vec2 hero;
		
		/// <summary>
		/// units is the only numeric field. The double is truncated to int but the original value
		/// is returned, so 3.9 stores 3 and returns 3.9.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 652700015:
				{
					this.units = ((int) (value) );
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
				case 652700015:
				{
					this.units = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// hero is cast to Vec2, so setting null puts it back to the hero-alive state, and
				// a value of any other type throws InvalidCastException.
				case 1158363130:
				{
					this.hero = ((global::rambo.battle.Vec2) (value) );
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
				case 652700015:
				{
					return this.units;
				}
				
				
				case 1158363130:
				{
					return this.hero;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 652700015:
				{
					return ((double) (this.units) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// This class's names, hero first, go ahead of the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("hero");
			baseArr.push("units");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
