/*
 * Converts a dynamic array into a PrizeReward array, building one PrizeReward from each element's
 * raw value.
 */
using System;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class PlayerData_Dispatch_692__Fun_19 : global::haxe.lang.Function {
                    public    static PlayerData_Dispatch_692__Fun_19 __hx_current;

                    public    PlayerData_Dispatch_692__Fun_19() : base(1, 0) {
                    }

                    public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
                                    object v20 = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object)(__fn_float1)) : __fn_dyn1 );
                                    return this.Delegate(v20);
                    }

                    public    global::lanvetor.rambo.prizeReward.PrizeReward[] Delegate(object v20) {
                                    // A value that is not a haxe.root.Array makes this cast throw
                                    // InvalidCastException; a null value fails at tmp.length
                                    // instead.
                                    global::haxe.root.Array tmp = ((global::haxe.root.Array) (v20) );
                                    int len = tmp.length;
                                    global::lanvetor.rambo.prizeReward.PrizeReward[] outArr = new global::lanvetor.rambo.prizeReward.PrizeReward[len];
                                    // Counting down fills slots len-1 to 0 and keeps element
                                    // order. For three elements, the loop runs with 2, 1 and 0 and
                                    // stops at -1; an empty array gives an empty result.
                                    while (( -- len >= 0 )) {
                                        outArr[len] = new global::lanvetor.rambo.prizeReward.PrizeReward(tmp.__get(len));
                                    }
                                    
                                    return outArr;
                    }
    }
}
