/*
 * Holds a hero skill as plain data, written and read by field name through the __hx_ members. Each
 * of these matches a hash to def or powers and passes any other hash to the base class.
 */
namespace rambo.battle {
	/// <summary>
	/// A hero skill in the battle input: the skill def id and one power per effect of the skill.
	/// </summary>
	public class HeroSkillState : global::haxe.lang.HxObject {
		
		public HeroSkillState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Runs no setup, so def and powers stay null until they are set.
		/// </summary>
		public HeroSkillState() {
			global::rambo.battle.HeroSkillState.__hx_ctor_rambo_battle_HeroSkillState(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_HeroSkillState(global::rambo.battle.HeroSkillState __hx_this) {
		}
		
		
		public string def;
		
		public global::haxe.root.Array powers;
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 4995525:
				{
					this.def = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 6830286:
				{
					// The cast throws when the value is not an Array; null passes.
					this.powers = ((global::haxe.root.Array) (value) );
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
				case 4995525:
				{
					return this.def;
				}
				
				
				case 6830286:
				{
					return this.powers;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("powers");
			baseArr.push("def");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
