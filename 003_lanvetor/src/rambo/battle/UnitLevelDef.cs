/*
 * Holds one level's base health, damage and heal as plain integers, all zero until set. Besides
 * direct field access, it answers the runtime's dynamic get and set calls by matching the hash
 * argument, and it lists its three field names for reflection. UnitStats.initUnit reads such a
 * record as the base that it scales by collected percentages, so these values are the unbonused
 * figures for that level.
 */
namespace rambo.battle {
	/// <summary>
	/// Health, damage and heal of a unit at one level.
	/// </summary>
	public class UnitLevelDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips __hx_ctor_rambo_battle_UnitLevelDef, but the fields still hold the C# default of
		/// 0, so the result matches the other constructor.
		/// </summary>
		public UnitLevelDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public UnitLevelDef() {
			global::rambo.battle.UnitLevelDef.__hx_ctor_rambo_battle_UnitLevelDef(this);
		}
		
		
		/// <summary>
		/// Shared body of the parameterless constructor. A record left at these zeros scales to 0
		/// in initUnit whatever percentage is applied.
		/// </summary>
		public static void __hx_ctor_rambo_battle_UnitLevelDef(global::rambo.battle.UnitLevelDef __hx_this) {
			__hx_this.heal = 0;
			__hx_this.damage = 0;
			__hx_this.health = 0;
		}
		
		
		public int health;
		
		public int damage;
		
		public int heal;
		
		/// <summary>
		/// Float writes truncate toward zero, so 12.9 stores 12, yet the untruncated value is
		/// returned. Any hash not matched here goes to the base class unchanged.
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
				
				
				case 1158359336:
				{
					this.heal = ((int) (value) );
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
				
				
				case 1158359336:
				{
					this.heal = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the int boxed as an object; __hx_getField_f below serves callers that want a
		/// double without boxing.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 2097555612:
				{
					return this.health;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 1158359336:
				{
					return this.heal;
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
				
				
				case 1158359336:
				{
					return ((double) (this.heal) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Names are pushed before the base call, so this class's fields come ahead of inherited
		/// ones in baseArr.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("heal");
			baseArr.push("damage");
			baseArr.push("health");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
