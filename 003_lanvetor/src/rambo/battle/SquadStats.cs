/*
 * Bundles the unit stats and hero stats of one squad and exposes both to the runtime's dynamic
 * field access.
 */
namespace rambo.battle {
	/// <summary>
	/// The stats shared by the units of one squad and by its hero; null where the squad has none.
	/// </summary>
	public class SquadStats : global::haxe.lang.HxObject {
		
		public SquadStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadStats() {
			global::rambo.battle.SquadStats.__hx_ctor_rambo_battle_SquadStats(this);
		}
		
		
		/// <summary>
		/// Sets nothing, so unit and hero both start null whichever constructor is used, and
		/// callers must fill them.
		/// </summary>
		public static void __hx_ctor_rambo_battle_SquadStats(global::rambo.battle.SquadStats __hx_this) {
		}
		
		
		public global::rambo.battle.UnitStats unit;
		
		public global::rambo.battle.UnitStats hero;
		
		/// <summary>
		/// Both fields are UnitStats and are cast, so a value of another type throws
		/// InvalidCastException. There is no numeric setter because neither field is a number.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1302973060:
				{
					this.unit = ((global::rambo.battle.UnitStats) (value) );
					return value;
				}
				
				
				case 1158363130:
				{
					this.hero = ((global::rambo.battle.UnitStats) (value) );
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
				case 1302973060:
				{
					return this.unit;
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
		
		
		/// <summary>
		/// hero is pushed before unit, then the base class adds its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("hero");
			baseArr.push("unit");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
