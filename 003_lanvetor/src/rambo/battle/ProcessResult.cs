/*
 * Holds the outcome of one battle and lets the Haxe runtime read and write its fields by hash. The
 * typed constructor fills every field through the static initializer. The EmptyObject constructor
 * skips that step, so the maps and the array stay null there. Each field accessor switches on the
 * hash argument and hands any unmatched hash to the base class.
 */
namespace rambo.battle {
	/// <summary>
	/// The outcome of a battle. damageDealt is the building damage done in this battle, in hundredths
	/// of a point. damage maps each damaged building (by map item id) to its health left in
	/// ten-thousandths, and stays null when no squad took part. squads maps each squad id to its
	/// result; defenderHeroLosses lists the ids of the defending heroes that died.
	/// </summary>
	public class ProcessResult : global::haxe.lang.HxObject {
		
		public ProcessResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ProcessResult() {
			global::rambo.battle.ProcessResult.__hx_ctor_rambo_battle_ProcessResult(this);
		}
		
		
		/// <summary>
		/// A new result starts as a loss with no building damage. The squad map and the hero-loss
		/// array are empty so callers can add to them at once, and damage stays null until it is
		/// set.
		/// </summary>
		public static void __hx_ctor_rambo_battle_ProcessResult(global::rambo.battle.ProcessResult __hx_this) {
			__hx_this.defenderHeroLosses = new global::haxe.root.Array();
			__hx_this.squads = new global::haxe.ds.IntMap();
			__hx_this.damage = null;
			__hx_this.damageDealt = 0;
			__hx_this.victory = false;
		}
		
		
		public bool victory;
		
		public int damageDealt;
		
		public global::haxe.ds.IntMap damage;
		
		public global::haxe.ds.IntMap squads;
		
		public global::haxe.root.Array defenderHeroLosses;
		
		/// <summary>
		/// This is the numeric set path, and damageDealt is the only numeric field here. The double
		/// is cast to int, which truncates toward zero, but the method returns the value it was
		/// given: setting 2.7 stores 2 and returns 2.7.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 930772313:
				{
					this.damageDealt = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// victory and damageDealt go through the runtime conversions. The maps and the array are
		/// cast, so a value of another type throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1946840018:
				{
					this.victory = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 930772313:
				{
					this.damageDealt = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 1492251769:
				{
					this.squads = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 509138862:
				{
					this.defenderHeroLosses = ((global::haxe.root.Array) (value) );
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
				case 1946840018:
				{
					return this.victory;
				}
				
				
				case 930772313:
				{
					return this.damageDealt;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 1492251769:
				{
					return this.squads;
				}
				
				
				case 509138862:
				{
					return this.defenderHeroLosses;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 930772313:
				{
					return ((double) (this.damageDealt) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Names are pushed before the base call, so this class's fields come first in the list, in
		/// reverse of declaration order.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("defenderHeroLosses");
			baseArr.push("squads");
			baseArr.push("damage");
			baseArr.push("damageDealt");
			baseArr.push("victory");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
