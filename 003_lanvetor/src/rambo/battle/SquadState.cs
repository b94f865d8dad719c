/*
 * Carries one attacking squad's input and lets the runtime read and write its fields by hash. The
 * typed constructor only zeroes level and count. id, def and hero keep their C# defaults (0, null,
 * null) until set, so a squad without a hero just leaves hero null. Numeric values can arrive as
 * doubles through the _f setter or as objects converted by Runtime.toInt.
 */
namespace rambo.battle {
	/// <summary>
	/// An attacking squad in the battle input: its external id, unit def, unit count and level, and
	/// its hero if any.
	/// </summary>
	public class SquadState : global::haxe.lang.HxObject {
		
		public SquadState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadState() {
			global::rambo.battle.SquadState.__hx_ctor_rambo_battle_SquadState(this);
		}
		
		
		/// <summary>
		/// id is not set here, so it reads 0 until assigned, and that looks the same as an id a
		/// caller explicitly set to 0.
		/// </summary>
		public static void __hx_ctor_rambo_battle_SquadState(global::rambo.battle.SquadState __hx_this) {
			__hx_this.level = 0;
			__hx_this.count = 0;
		}
		
		
		public int id;
		
		public string def;
		
		public int count;
		
		public int level;
		
		public global::rambo.battle.HeroState hero;
		
		/// <summary>
		/// id, count and level are the numeric fields. Each double is truncated toward zero while
		/// the original double is returned, so a count of 4.6 stores 4.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 23515:
				{
					this.id = ((int) (value) );
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = ((int) (value) );
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = ((int) (value) );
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
				case 23515:
				{
					this.id = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// def goes through Runtime.toString. hero, further down, is cast to HeroState and
				// throws InvalidCastException on a value of another type.
				case 4995525:
				{
					this.def = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1248019663:
				{
					this.count = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1158363130:
				{
					this.hero = ((global::rambo.battle.HeroState) (value) );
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
				case 23515:
				{
					return this.id;
				}
				
				
				case 4995525:
				{
					return this.def;
				}
				
				
				case 1248019663:
				{
					return this.count;
				}
				
				
				case 1919096196:
				{
					return this.level;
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
				case 23515:
				{
					return ((double) (this.id) );
				}
				
				
				case 1248019663:
				{
					return ((double) (this.count) );
				}
				
				
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// This class's names come first, in reverse of declaration order, followed by the base
		/// class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("hero");
			baseArr.push("level");
			baseArr.push("count");
			baseArr.push("def");
			baseArr.push("id");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
