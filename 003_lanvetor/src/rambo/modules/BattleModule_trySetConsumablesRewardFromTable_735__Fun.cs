/*
 * Weighs one reward table entry. It reads entry.reward.consumables.id, looks that id up under
 * heroBoostConsumables in the defs, and checks the def's restriction through the restrictions
 * module. If any step fails, the result is 0, so the entry drops out of the weighted choice.
 */
using System;

namespace rambo.modules {
	/// <summary>
	/// The weight of a reward pack entry as a bonus: its weight when it gives boost consumables
	/// the player may get, else 0.
	/// </summary>
	public class BattleModule_trySetConsumablesRewardFromTable_735__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// _gthis gives access to the module's context, defs and restrictions when the function is
		/// called.
		/// </summary>
		public BattleModule_trySetConsumablesRewardFromTable_735__Fun(global::rambo.modules.BattleModule _gthis) : base(1, 1) {
			this._gthis = _gthis;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object entry = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			object reward = global::haxe.lang.Runtime.getField(entry, "reward", 186260335, false);
			// An entry whose reward is missing or holds no consumables field weighs 0 before any
			// lookup is made.
			if (reward == null || !global::haxe.root.Reflect.hasField(reward, "consumables")) {
				return 0.0;
			}
			
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true), "id", 23515, true));
			object def = this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroBoostConsumables", id}));
			// An id with no def is treated like an unmet restriction.
			if (def == null || !this._gthis.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(def, "restriction", 996864012, false))) {
				return 0.0;
			}
			
			// The weight is read directly as a double, so fractional weights are kept.
			return global::haxe.lang.Runtime.getField_f(entry, "weight", 27685240, true);
		}
		
		
		public global::rambo.modules.BattleModule _gthis;
		
	}
}
