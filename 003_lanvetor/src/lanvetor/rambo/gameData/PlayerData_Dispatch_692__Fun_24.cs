/*
 * Supplies a string identity function that can be called dynamically through __hx_invoke1_o or
 * directly through Delegate.
 */
using System;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class PlayerData_Dispatch_692__Fun_24 : global::haxe.lang.Function {
                    public    static PlayerData_Dispatch_692__Fun_24 __hx_current;

                    public    PlayerData_Dispatch_692__Fun_24() : base(1, 0) {
                    }

                    public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
                                    // With the object slot undefined, for example for a bare
                                    // double 12, the number is converted to a string; otherwise
                                    // the object itself is converted.
                                    global::System.String k18 = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
                                    return this.Delegate(k18);
                    }

                    public    string Delegate(global::System.String k18) {
                                    return k18;
                    }
    }
}
