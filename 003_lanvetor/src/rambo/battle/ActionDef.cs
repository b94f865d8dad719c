/*
 * Holds the tuning values of one battle action and gets them ready for use. After the fields are
 * filled, init stores the name and rescales spread, range and rangeUnits by 8/100 with integer
 * division. It also links each ActionLevelDef in levels to the one before it by calling that
 * level's init. getRealRange, getRealSpread and getRealValue undo the scaling and return doubles.
 * hxSerialize and hxUnserialize write and read all twelve fields in one fixed order. The __hx_
 * overrides let the haxe runtime reach fields and methods by a hashed name, and any name not
 * matched here goes to the base class.
 */
using System;


using haxe.ds;

using haxe.root;

namespace rambo.battle{
    public class ActionDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Skips __hx_ctor_rambo_battle_ActionDef, so every field keeps its CLR default. For this
        /// class those defaults (0 and null) are the same values the initializer sets.
        /// </summary>
        public ActionDef(haxe.lang.EmptyObject empty)
        {
        }
        
        
        /// <summary>
        /// Runs the shared static initializer, so this constructor and any direct caller of that
        /// initializer start from the same state.
        /// </summary>
        public ActionDef()
        {
            global::rambo.battle.ActionDef.__hx_ctor_rambo_battle_ActionDef(this);
        }
        
        
        /// <summary>
        /// Zeroes every int field and sets unit to null. name and levels are not touched and stay
        /// null.
        /// </summary>
        public static   void __hx_ctor_rambo_battle_ActionDef(global::rambo.battle.ActionDef __hx_this)
        {
            __hx_this.unit = null;
            __hx_this.shotSpeedup = 0;
            __hx_this.moveSpeedup = 0;
            __hx_this.rangeUnits = 0;
            __hx_this.range = 0;
            __hx_this.period = 0;
            __hx_this.spread = 0;
            __hx_this.delay = 0;
            __hx_this.costInc = 0;
            __hx_this.cost = 0;
        }
        /// <summary>
        /// Set by init from its argument, not by the initializer.
        /// </summary>
        public  string name;
        
        public  int cost;
        
        public  int costInc;
        
        public  int delay;
        
        public  int spread;
        
        public  int period;
        
        /// <summary>
        /// Holds the raw value until init runs and the scaled value (times 8, divided by 100)
        /// afterwards. getRealRange converts it back.
        /// </summary>
        public  int range;
        
        /// <summary>
        /// If this is zero or negative when init runs, it takes the unscaled range and is then
        /// scaled the same way.
        /// </summary>
        public  int rangeUnits;
        
        public  int moveSpeedup;
        
        public  int shotSpeedup;
        
        public  string unit;
        
        /// <summary>
        /// Maps int keys to ActionLevelDef values, as the cast in init requires. It may be null,
        /// and then init skips the level pass.
        /// </summary>
        public  global::haxe.ds.IntMap levels;
        
        /// <summary>
        /// Each call rescales spread, range and rangeUnits again, so a second call on the same
        /// object shrinks them a second time. The defs argument is not read here.
        /// </summary>
        public virtual   void init(string name, global::rambo.battle.Defs defs)
        {
            this.name = name;
            // Integer division truncates toward zero: a spread of 250 becomes 250*8/100 = 20,
            // while a spread of 30 becomes 240/100 = 2.
            this.spread = this.spread * 8 / 100;
            // This copy must happen before range is scaled. If it came after, rangeUnits would
            // take an already scaled value and then be scaled again. Example: range 500 with
            // rangeUnits 0 first gives rangeUnits 500, then both become 40.
            if (this.rangeUnits <= 0)
            {
                this.rangeUnits = this.range;
            }
            
            this.range = this.range * 8 / 100;
            this.rangeUnits = this.rangeUnits * 8 / 100;
            // Each level receives whichever level the iterator yielded just before it. The first
            // level gets null, and later levels can inherit values from earlier ones.
            if (this.levels != null)
            {
                global::rambo.battle.ActionLevelDef prev = null;
                // The iterator is driven through the runtime's dynamic callField, using its
                // hasNext and next members by name rather than through typed calls.
                object __temp_iterator369 = new global::haxe.ds._IntMap.IntMapValueIterator(((global::haxe.ds.IntMap) (this.levels) ));
                while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(__temp_iterator369, "hasNext", 407283053, null)))
                {
                    global::rambo.battle.ActionLevelDef cur = ((global::rambo.battle.ActionLevelDef) (global::haxe.lang.Runtime.callField(__temp_iterator369, "next", 1224901875, null)) );
                    
                    // The level is initialised before it becomes prev, so the next level sees the
                    // already adjusted values, such as a count it inherited.
                    cur.init(prev);
                    prev = cur;
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Turns the scaled range back into the units it had before init, as a double.
        /// </summary>
        public virtual   double getRealRange()
        {
            return this.getRealValue(this.range);
        }
        
        
        public virtual   double getRealSpread()
        {
            return this.getRealValue(this.spread);
        }
        
        
        /// <summary>
        /// Reverses init's scaling in floating point: 20 gives 100*20/8 = 250.0, and 2 gives 25.0,
        /// so digits lost to init's integer division do not come back. The product 100*value is
        /// computed as an int before the cast, so any value above 21,474,836 wraps around.
        /// </summary>
        public virtual   double getRealValue(int value)
        {
            return ((double) (((double) (100 * value) )) / 8 );
        }
        
        
        /// <summary>
        /// Writes the fields in a fixed order that hxUnserialize reads back in the same order, so
        /// adding, removing or reordering a field means changing both methods. Values are written
        /// as they stand, so after init the scaled numbers are what gets written.
        /// </summary>
        public virtual   void hxSerialize(global::haxe.Serializer s)
        {
            s.serialize(this.name);
            s.serialize(this.cost);
            s.serialize(this.costInc);
            s.serialize(this.delay);
            s.serialize(this.spread);
            s.serialize(this.period);
            s.serialize(this.range);
            s.serialize(this.rangeUnits);
            s.serialize(this.moveSpeedup);
            s.serialize(this.shotSpeedup);
            s.serialize(this.unit);
            s.serialize(this.levels);
        }
        
        
        /// <summary>
        /// Reads values in exactly the order hxSerialize wrote them. It does not call init, so no
        /// scaling happens on read.
        /// </summary>
        public virtual   void hxUnserialize(global::haxe.Unserializer s)
        {
            this.name = global::haxe.lang.Runtime.toString(s.unserialize());
            this.cost = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.costInc = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.delay = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.spread = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.period = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.range = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.rangeUnits = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.moveSpeedup = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.shotSpeedup = global::haxe.lang.Runtime.toInt(s.unserialize());
            this.unit = global::haxe.lang.Runtime.toString(s.unserialize());
            // levels is cast directly, so the stored value must be an IntMap or null.
            this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
        }
        
        
        /// <summary>
        /// Sets numeric fields from a double. Each case matches the hash of one int field,
        /// truncates the double with an int cast and returns the original double, so setting 2.7
        /// stores 2 but returns 2.7. name, unit and levels are not handled here and go to the base
        /// class.
        /// </summary>
        public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties)
        {
            switch (hash)
            {
                case 296252360:
                {
                    this.shotSpeedup = ((int) (value) );
                    return value;
                }
                
                
                case 958424721:
                {
                    this.moveSpeedup = ((int) (value) );
                    return value;
                }
                
                
                case 2039629426:
                {
                    this.rangeUnits = ((int) (value) );
                    return value;
                }
                
                
                case 1679795645:
                {
                    this.range = ((int) (value) );
                    return value;
                }
                
                
                case 991650049:
                {
                    this.period = ((int) (value) );
                    return value;
                }
                
                
                case 1133691507:
                {
                    this.spread = ((int) (value) );
                    return value;
                }
                
                
                case 1462163331:
                {
                    this.delay = ((int) (value) );
                    return value;
                }
                
                
                case 2053321873:
                {
                    this.costInc = ((int) (value) );
                    return value;
                }
                
                
                case 1103412813:
                {
                    this.cost = ((int) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Object-typed setter that covers every field, including name, unit and levels. Ints and
        /// strings go through the runtime's toInt and toString, while levels is cast directly. Any
        /// other hash goes to the base class.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 609205871:
                {
                    this.levels = ((global::haxe.ds.IntMap) (value) );
                    return value;
                }
                
                
                case 1302973060:
                {
                    this.unit = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                case 296252360:
                {
                    this.shotSpeedup = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 958424721:
                {
                    this.moveSpeedup = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 2039629426:
                {
                    this.rangeUnits = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1679795645:
                {
                    this.range = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 991650049:
                {
                    this.period = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1133691507:
                {
                    this.spread = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1462163331:
                {
                    this.delay = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 2053321873:
                {
                    this.costInc = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1103412813:
                {
                    this.cost = global::haxe.lang.Runtime.toInt(value);
                    return value;
                }
                
                
                case 1224700491:
                {
                    this.name = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// A method name returns a new Closure bound to this object on every lookup. A field name
        /// returns the field's current value, with ints boxed. Any unmatched hash goes to the base
        /// class, with the throwErrors and isCheck flags passed through unchanged.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 112843575:
                {
                    return new global::haxe.lang.Closure(this, "hxUnserialize", 112843575);
                }
                
                
                case 336134320:
                {
                    return new global::haxe.lang.Closure(this, "hxSerialize", 336134320);
                }
                
                
                case 1154567101:
                {
                    return new global::haxe.lang.Closure(this, "getRealValue", 1154567101);
                }
                
                
                case 1714206887:
                {
                    return new global::haxe.lang.Closure(this, "getRealSpread", 1714206887);
                }
                
                
                case 2000187913:
                {
                    return new global::haxe.lang.Closure(this, "getRealRange", 2000187913);
                }
                
                
                case 1169898256:
                {
                    return new global::haxe.lang.Closure(this, "init", 1169898256);
                }
                
                
                case 609205871:
                {
                    return this.levels;
                }
                
                
                case 1302973060:
                {
                    return this.unit;
                }
                
                
                case 296252360:
                {
                    return this.shotSpeedup;
                }
                
                
                case 958424721:
                {
                    return this.moveSpeedup;
                }
                
                
                case 2039629426:
                {
                    return this.rangeUnits;
                }
                
                
                case 1679795645:
                {
                    return this.range;
                }
                
                
                case 991650049:
                {
                    return this.period;
                }
                
                
                case 1133691507:
                {
                    return this.spread;
                }
                
                
                case 1462163331:
                {
                    return this.delay;
                }
                
                
                case 2053321873:
                {
                    return this.costInc;
                }
                
                
                case 1103412813:
                {
                    return this.cost;
                }
                
                
                case 1224700491:
                {
                    return this.name;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Double-typed getter for the nine int fields only. The string and map fields are left to
        /// the base class.
        /// </summary>
        public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
        {
            switch (hash)
            {
                case 296252360:
                {
                    return ((double) (this.shotSpeedup) );
                }
                
                
                case 958424721:
                {
                    return ((double) (this.moveSpeedup) );
                }
                
                
                case 2039629426:
                {
                    return ((double) (this.rangeUnits) );
                }
                
                
                case 1679795645:
                {
                    return ((double) (this.range) );
                }
                
                
                case 991650049:
                {
                    return ((double) (this.period) );
                }
                
                
                case 1133691507:
                {
                    return ((double) (this.spread) );
                }
                
                
                case 1462163331:
                {
                    return ((double) (this.delay) );
                }
                
                
                case 2053321873:
                {
                    return ((double) (this.costInc) );
                }
                
                
                case 1103412813:
                {
                    return ((double) (this.cost) );
                }
                
                
                default:
                {
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Calls a method by hash, taking its arguments by position from dynargs; init expects a
        /// name at 0 and a Defs at 1. Methods that return nothing break out of the switch, so the
        /// call answers null. getRealValue, getRealSpread and getRealRange return their double.
        /// </summary>
        public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 112843575:
                {
                    this.hxUnserialize(((global::haxe.Unserializer) (dynargs.__get(0)) ));
                    break;
                }
                
                
                case 336134320:
                {
                    this.hxSerialize(((global::haxe.Serializer) (dynargs.__get(0)) ));
                    break;
                }
                
                
                case 1154567101:
                {
                    return this.getRealValue(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
                }
                
                
                case 1714206887:
                {
                    return this.getRealSpread();
                }
                
                
                case 2000187913:
                {
                    return this.getRealRange();
                }
                
                
                case 1169898256:
                {
                    this.init(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((global::rambo.battle.Defs) (dynargs.__get(1)) ));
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
        /// Pushes this class's own field names first, then lets the base class append its names.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("levels");
            baseArr.push("unit");
            baseArr.push("shotSpeedup");
            baseArr.push("moveSpeedup");
            baseArr.push("rangeUnits");
            baseArr.push("range");
            baseArr.push("period");
            baseArr.push("spread");
            baseArr.push("delay");
            baseArr.push("costInc");
            baseArr.push("cost");
            baseArr.push("name");
            base.__hx_getFields(baseArr);
        }
    }
}
