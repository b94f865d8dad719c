/*
 * Builds a DispatchingDictionary<string, int, int?> from one raw argument, pairing it with a key
 * converter and a value converter. Each converter comes from a helper function object that is
 * cached in its static __hx_current slot and created only on the first call that finds the slot
 * empty. __hx_invoke1_o unpacks the argument from its two slots and hands it to Delegate.
 */
namespace lanvetor.rambo.gameData {
	public class ClanWarResultServiceData_new_692__Fun : haxe.lang.Function {
		public    ClanWarResultServiceData_new_692__Fun () : base(1, 0) {
		}
		
		
		public override   object __hx_invoke1_o (double __fn_float1, object __fn_dyn1) {
			// The argument is in the float slot when the dynamic slot holds Runtime.undefined, so
			// that double is boxed instead; for example, (3.0, undefined) passes a boxed 3.0 on.
			object v1 = (( __fn_dyn1 == haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)) );
			return Delegate(v1);
		}
		
		
		public  elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> Delegate(object v1) {
			ClanWarResultServiceData_new_692__Fun_1 keyFun;
			// Reuse the cached key converter so repeated calls share one instance; the first call
			// creates it and stores it for later calls.
			if (ClanWarResultServiceData_new_692__Fun_1.__hx_current != null) {
				keyFun = ClanWarResultServiceData_new_692__Fun_1.__hx_current;
			}
			else {
				keyFun = new ClanWarResultServiceData_new_692__Fun_1();
				ClanWarResultServiceData_new_692__Fun_1.__hx_current = keyFun;
			}
			
			global::System.Func<string, string> keyDelegate = new global::System.Func<string, string>(keyFun.Delegate);
			ClanWarResultServiceData_new_692__Fun_0 valueFun;
			if (ClanWarResultServiceData_new_692__Fun_0.__hx_current != null) {
				valueFun = ClanWarResultServiceData_new_692__Fun_0.__hx_current;
			}
			else {
				valueFun = new ClanWarResultServiceData_new_692__Fun_0();
				ClanWarResultServiceData_new_692__Fun_0.__hx_current = valueFun;
			}
			
			// v1 is handed over unchanged, together with both converters.
			return new elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(keyDelegate, new global::System.Func<object, int>(valueFun.Delegate), v1);
		}
		
		public static ClanWarResultServiceData_new_692__Fun __hx_current;
	}
}
