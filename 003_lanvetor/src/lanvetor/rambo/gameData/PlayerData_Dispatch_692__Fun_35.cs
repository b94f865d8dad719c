/*
 * Builds a DispatchingDictionary keyed by int, whose values are ClanWarSquad objects, from one raw
 * value. Delegate first makes sure the shared Fun_37 and Fun_36 instances exist. It then passes
 * their Delegate methods as the key and value functions, together with the raw data.
 */
using System;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class PlayerData_Dispatch_692__Fun_35 : global::haxe.lang.Function {
                    public    static PlayerData_Dispatch_692__Fun_35 __hx_current;

                    public    PlayerData_Dispatch_692__Fun_35() : base(1, 0) {
                    }

                    public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
                                    object v11 = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object)(__fn_float1)) : __fn_dyn1 );
                                    return this.Delegate(v11);
                    }

                    public    global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad> Delegate(object v11) {
                                    // Each shared instance is created on first use and reused
                                    // afterwards, so repeated calls build no new function objects.
                                    // Without this check, binding Delegate on a null instance
                                    // would fail.
                                    if (( global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_37.__hx_current == null )) {
                                        global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_37.__hx_current = new global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_37();
                                    }
                                    
                                    if (( global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_36.__hx_current == null )) {
                                        global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_36.__hx_current = new global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_36();
                                    }
                                    
                                    // Fun_37.Delegate is bound as the string-to-int key function
                                    // and Fun_36.Delegate as the object-to-ClanWarSquad value
                                    // function. The raw value v11 goes in as the third argument.
                                    return new global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>(new global::System.Func<string, int>(global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_37.__hx_current.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.ClanWarSquad>(global::lanvetor.rambo.gameData.PlayerData_Dispatch_692__Fun_36.__hx_current.Delegate), ((object)(v11)));
                    }
    }
}
