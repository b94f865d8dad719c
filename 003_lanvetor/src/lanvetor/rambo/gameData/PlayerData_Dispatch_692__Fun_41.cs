/*
 * Builds a DispatchingDictionary with string keys, int values and nullable int results from one
 * raw value. Delegate makes sure the Fun_43 and Fun_42 instances exist. It then binds Fun_43's
 * identity string function as the key function and Fun_42's object-to-int function as the value
 * function.
 */
using System;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class PlayerData_Dispatch_692__Fun_41 : global::haxe.lang.Function {
                    public    static PlayerData_Dispatch_692__Fun_41 __hx_current;

                    public    PlayerData_Dispatch_692__Fun_41() : base(1, 0) {
                    }

                    public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
                                    object v8 = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object)(__fn_float1)) : __fn_dyn1 );
                                    return this.Delegate(v8);
                    }

                    public    global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> Delegate(object v8) {
                                    // Each instance is created lazily and stored in its static
                                    // slot, so all later calls share the same function objects.
                                    // Binding Delegate to a missing instance would fail.
                                    if (( global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_43.__hx_current == null )) {
                                        global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_43.__hx_current = new global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_43();
                                    }
                                    
                                    if (( global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_42.__hx_current == null )) {
                                        global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_42.__hx_current = new global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_42();
                                    }
                                    
                                    // Key strings pass through unchanged because Fun_43.Delegate
                                    // returns its input. The raw value v8 is handed over as the
                                    // third constructor argument.
                                    return new global::elravan.clientapi.DispatchingDictionary<global::System.String, int, global::System.Nullable<int>>(new global::System.Func<string, string>(global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_43.__hx_current.Delegate), new global::System.Func<object, int>(global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_42.__hx_current.Delegate), ((object)(v8)));
                    }
    }
}
