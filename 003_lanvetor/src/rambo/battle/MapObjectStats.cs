/*
 * Collects the six map object values that bonuses can change. Several instances are folded into
 * one with merge, which sums them field by field. The numeric and object setters and getters
 * expose the same six fields by name. merge can also be fetched or called dynamically through
 * __hx_getField and __hx_invokeField.
 */
namespace rambo.battle {
	/// <summary>
	/// Stats of a map object. Until MapObject.init they hold percentage bonuses from skills and perks;
	/// init turns them into final values.
	/// </summary>
	public class MapObjectStats : global::haxe.lang.HxObject {
		
		/// <summary>
		/// All six values stay 0 as C# defaults, the same start that the normal constructor gives.
		/// </summary>
		public MapObjectStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MapObjectStats() {
			global::rambo.battle.MapObjectStats.__hx_ctor_rambo_battle_MapObjectStats(this);
		}
		
		
		/// <summary>
		/// Every value starts at 0, so a fresh instance adds nothing when it is merged into
		/// another.
		/// </summary>
		public static void __hx_ctor_rambo_battle_MapObjectStats(global::rambo.battle.MapObjectStats __hx_this) {
			__hx_this.burstReload = 0;
			__hx_this.period = 0;
			__hx_this.shotDelay = 0;
			__hx_this.duration = 0;
			__hx_this.damage = 0;
			__hx_this.health = 0;
		}
		
		
		public int health;
		
		public int damage;
		
		public int duration;
		
		public int shotDelay;
		
		public int period;
		
		public int burstReload;
		
		/// <summary>
		/// Adds another set of bonuses to this one: bonuses from several skills and perks stack.
		/// </summary>
		public virtual void merge(global::rambo.battle.MapObjectStats other) {
			// Plain int sums with no clamping: health 10 merged with 15 gives 25, and a negative
			// bonus lowers the total. A null other throws NullReferenceException on this first
			// line, before anything has changed.
			this.health += other.health;
			this.damage += other.damage;
			this.duration += other.duration;
			this.shotDelay += other.shotDelay;
			this.period += other.period;
			this.burstReload += other.burstReload;
		}
		
		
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
				
				
				case 344854356:
				{
					this.duration = ((int) (value) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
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
				
				
				case 344854356:
				{
					this.duration = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 991650049:
				{
					this.period = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = global::haxe.lang.Runtime.toInt(value);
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
				case 96903864:
				{
					// Returns merge as a closure bound to this instance, so dynamic code can keep
					// it and call it later.
					return new global::haxe.lang.Closure(this, "merge", 96903864);
				}
				
				
				case 2097555612:
				{
					return this.health;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 344854356:
				{
					return this.duration;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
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
				
				
				case 344854356:
				{
					return ((double) (this.duration) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 96903864:
				{
					// Only the first argument is read and cast to MapObjectStats; an argument of
					// another type throws InvalidCastException.
					this.merge(((global::rambo.battle.MapObjectStats) (dynargs.__get(0)) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// merge returns nothing, so a dynamic call to it yields null.
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			// Lists the six field names, last declared first, before the base class adds its own.
			baseArr.push("burstReload");
			baseArr.push("period");
			baseArr.push("shotDelay");
			baseArr.push("duration");
			baseArr.push("damage");
			baseArr.push("health");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
