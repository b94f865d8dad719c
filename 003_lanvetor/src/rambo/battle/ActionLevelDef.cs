/*
 * Holds the values for one level of an action. init multiplies damage by 100, and if this level's
 * count is zero it takes a positive count from the level before it. ActionDef.init calls it level
 * by level, passing the previous level each time. The __hx_ overrides expose the five int fields
 * and init to the haxe runtime by hashed name and pass unmatched names to the base class.
 */
using System;


using haxe.root;

namespace rambo.battle{
    public class ActionLevelDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Leaves every field at the CLR default of 0 without running the initializer, which gives
        /// the same values the initializer would set.
        /// </summary>
        public ActionLevelDef(haxe.lang.EmptyObject empty)
        {
        }
        
        
        public ActionLevelDef()
        {
            global::rambo.battle.ActionLevelDef.__hx_ctor_rambo_battle_ActionLevelDef(this);
        }
        
        
        /// <summary>
        /// Sets all five fields to zero.
        /// </summary>
        public static   void __hx_ctor_rambo_battle_ActionLevelDef(global::rambo.battle.ActionLevelDef __hx_this)
        {
            __hx_this.count = 0;
            __hx_this.damage = 0;
            __hx_this.cooldownInc = 0;
            __hx_this.cooldown = 0;
            __hx_this.duration = 0;
        }
        public  int duration;
        
        public  int cooldown;
        
        public  int cooldownInc;
        
        /// <summary>
        /// Multiplied by 100 in init, so it holds the raw value before init and the scaled value
        /// after.
        /// </summary>
        public  int damage;
        
        /// <summary>
        /// init treats exactly zero as not set and fills it from the previous level.
        /// </summary>
        public  int count;
        
        /// <summary>
        /// A second call multiplies damage by 100 again. Example: counts 3, 0, 5, 0, in the order
        /// ActionDef passes them, become 3, 3, 5, 5. Each level sees its predecessor only after
        /// that predecessor has been filled in.
        /// </summary>
        public virtual   void init(global::rambo.battle.ActionLevelDef prev)
        {
            // Runs unchecked, so any damage above 21,474,836 wraps around instead of throwing.
            this.damage *= 100;
            // Nothing changes when prev is null (the first level) or when prev.count is zero or
            // negative. A negative count on this level is also kept, since only exactly zero is
            // replaced.
            if (prev != default(global::rambo.battle.ActionLevelDef) && prev.count > 0 && this.count == 0)
            {
                this.count = prev.count;
            }
            
        }
        
        
        /// <summary>
        /// Truncates the double to int with a cast before storing it, and returns the unconverted
        /// double.
        /// </summary>
        public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties)
        {
            switch (hash)
            {
                case 1248019663:
                {
                    this.count = ((int) (value) );
                    return value;
                }
                
                
                case 501518447:
                {
                    this.damage = ((int) (value) );
                    return value;
                }
                
                
                case 1004393971:
                {
                    this.cooldownInc = ((int) (value) );
                    return value;
                }
                
                
                case 2040679339:
                {
                    this.cooldown = ((int) (value) );
                    return value;
                }
                
                
                case 344854356:
                {
                    this.duration = ((int) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Converts each value with the runtime's toInt before storing it. Any other hash goes to
        /// the base class.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 1248019663:
                {
                    this.count = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 501518447:
                {
                    this.damage = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1004393971:
                {
                    this.cooldownInc = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 2040679339:
                {
                    this.cooldown = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 344854356:
                {
                    this.duration = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// A lookup of init returns a new Closure bound to this object. Field lookups return the
        /// current int, boxed.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 1169898256:
                {
                    return new global::haxe.lang.Closure(this, "init", 1169898256);
                }
                
                
                case 1248019663:
                {
                    return this.count;
                }
                
                
                case 501518447:
                {
                    return this.damage;
                }
                
                
                case 1004393971:
                {
                    return this.cooldownInc;
                }
                
                
                case 2040679339:
                {
                    return this.cooldown;
                }
                
                
                case 344854356:
                {
                    return this.duration;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Returns each int field widened to double. Names not listed here are resolved by the base
        /// class.
        /// </summary>
        public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
        {
            switch (hash)
            {
                case 1248019663:
                {
                    return ((double) (this.count) );
                }
                
                
                case 501518447:
                {
                    return ((double) (this.damage) );
                }
                
                
                case 1004393971:
                {
                    return ((double) (this.cooldownInc) );
                }
                
                
                case 2040679339:
                {
                    return ((double) (this.cooldown) );
                }
                
                
                case 344854356:
                {
                    return ((double) (this.duration) );
                }
                
                
                default:
                {
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Only init is dispatched here. The previous level is read from dynargs position 0 and may
        /// be null, and the call answers null.
        /// </summary>
        public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 1169898256:
                {
                    this.init(((global::rambo.battle.ActionLevelDef) (dynargs.__get(0)) ));
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Pushes the five field names, then lets the base class append its own.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("count");
            baseArr.push("damage");
            baseArr.push("cooldownInc");
            baseArr.push("cooldown");
            baseArr.push("duration");
            base.__hx_getFields(baseArr);
        }
    }
}
