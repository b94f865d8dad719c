/*
 * Wraps one raw value in a new ResearchItem, reading the object slot or, if that slot is
 * undefined, the boxed double.
 */
using System;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class PlayerData_Dispatch_692__Fun_57 : global::haxe.lang.Function {
                    public    static PlayerData_Dispatch_692__Fun_57 __hx_current;

                    public    PlayerData_Dispatch_692__Fun_57() : base(1, 0) {
                    }

                    public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
                                    object v1 = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object)(__fn_float1)) : __fn_dyn1 );
                                    return this.Delegate(v1);
                    }

                    /// <summary>
                    /// Matches Fun_23: the raw object goes straight to the ResearchItem
                    /// constructor, and each call returns a new instance.
                    /// </summary>
                    public    global::lanvetor.rambo.gameData.ResearchItem Delegate(object v1) {
                                    return new global::lanvetor.rambo.gameData.ResearchItem(((object)(v1)));
                    }
    }
}
