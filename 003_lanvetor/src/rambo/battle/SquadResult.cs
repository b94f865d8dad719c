/*
 * Pairs a squad's deployment flag with its losses for a battle result, and exposes both fields to
 * the runtime's dynamic access by hash.
 */
namespace rambo.battle {
	/// <summary>
	/// The result of one attacking squad: whether it was deployed and what it lost.
	/// </summary>
	public class SquadResult : global::haxe.lang.HxObject {
		
		public SquadResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadResult() {
			global::rambo.battle.SquadResult.__hx_ctor_rambo_battle_SquadResult(this);
		}
		
		
		/// <summary>
		/// Each result gets its own new SquadLosses, so after the typed constructor losses is never
		/// null and is never shared between two results. The EmptyObject constructor leaves it
		/// null.
		/// </summary>
		public static void __hx_ctor_rambo_battle_SquadResult(global::rambo.battle.SquadResult __hx_this) {
			__hx_this.losses = new global::rambo.battle.SquadLosses();
			__hx_this.deployed = false;
		}
		
		
		public bool deployed;
		
		public global::rambo.battle.SquadLosses losses;
		
		/// <summary>
		/// No numeric setter is overridden because neither field is a number. deployed goes through
		/// Runtime.toBool, and losses is cast, so a value of another type throws
		/// InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 10901062:
				{
					this.deployed = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 1684046097:
				{
					this.losses = ((global::rambo.battle.SquadLosses) (value) );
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
				case 10901062:
				{
					return this.deployed;
				}
				
				
				case 1684046097:
				{
					return this.losses;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("losses");
			baseArr.push("deployed");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
