/*
 * Holds one hero's battle input as plain data, written and read by field name through the __hx_
 * members. The int fields can be set and read both as boxed values and as doubles. heroId, def and
 * skill go only through the boxed members. Any hash not matched goes to the base class.
 */
namespace rambo.battle {
	/// <summary>
	/// A hero in the battle input. Attacking heroes ride in their squad; defending heroes stand at
	/// map cell (x, y). Health and damage are whole points; a hero with no health takes no part.
	/// </summary>
	public class HeroState : global::haxe.lang.HxObject {
		
		public HeroState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// The setup is empty, so heroId, def and skill stay null and every int stays 0 until set;
		/// a health left unset is 0.
		/// </summary>
		public HeroState() {
			global::rambo.battle.HeroState.__hx_ctor_rambo_battle_HeroState(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_HeroState(global::rambo.battle.HeroState __hx_this) {
		}
		
		
		public string heroId;
		
		public string def;
		
		public int level;
		
		public int fusion;
		
		public int x;
		
		public int y;
		
		public int health;
		
		public int damage;
		
		public global::rambo.battle.HeroSkillState skill;
		
		/// <summary>
		/// Truncates toward zero, so a health given as 99.9 is stored as 99.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					this.level = ((int) (value) );
					return value;
				}
				
				
				case 1922843652:
				{
					this.fusion = ((int) (value) );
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
				
				
				case 501518447:
				{
					this.damage = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Strings and ints are converted with the runtime helpers. skill is cast instead, which
		/// throws for a value of any other type; null passes.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 138734197:
				{
					this.heroId = global::haxe.lang.Runtime.toString(value);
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
				
				
				case 1922843652:
				{
					this.fusion = global::haxe.lang.Runtime.toInt(value);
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
				
				
				case 501518447:
				{
					this.damage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2115933585:
				{
					this.skill = ((global::rambo.battle.HeroSkillState) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Int fields come back boxed, and skill comes back as the same object that was stored.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 138734197:
				{
					return this.heroId;
				}
				
				
				case 4995525:
				{
					return this.def;
				}
				
				
				case 1919096196:
				{
					return this.level;
				}
				
				
				case 1922843652:
				{
					return this.fusion;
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
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 2115933585:
				{
					return this.skill;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only the six int fields can be read as doubles. Asking for heroId, def or skill falls
		/// through to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				case 1922843652:
				{
					return ((double) (this.fusion) );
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
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds the field names, last declared first, before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("skill");
			baseArr.push("damage");
			baseArr.push("health");
			baseArr.push("y");
			baseArr.push("x");
			baseArr.push("fusion");
			baseArr.push("level");
			baseArr.push("def");
			baseArr.push("heroId");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
