/*
 * Keeps a squad in storage for each training ground on the map, reacting to map item events passed
 * through the IMapChangeListener methods. An item counts as a training ground when the def type
 * registry entry "MapItemDef." plus its defId reads "TrainingGroundDef". A squad is created once
 * the item is no longer in the "building" state, whether it is added already built or leaves
 * "building" later. It is deleted on removal and has its level updated on level change. All squads
 * sit under self/squads/<itemId> in the shared context storage.
 */
using System;


namespace rambo.modules {
    public class TrainingGroundListener
         : haxe.lang.HxObject, haxe.lang.IHxObject, rambo.modules.IMapChangeListener
    {
        /// <summary>
        /// Skips all initialization, so context stays null until it is assigned directly or through
        /// __hx_setField.
        /// </summary>
        public TrainingGroundListener(haxe.lang.EmptyObject empty)
        {
        }
        
        public TrainingGroundListener(rambo.Context ctx)
        {
            rambo.modules.TrainingGroundListener.__hx_ctor_rambo_modules_TrainingGroundListener(this, ctx);
        }
        
        
        /// <summary>
        /// Shared constructor body; the public constructor goes through it, so both always store
        /// the context the same way.
        /// </summary>
        public static   void __hx_ctor_rambo_modules_TrainingGroundListener(rambo.modules.TrainingGroundListener __hx_this, rambo.Context ctx)
        {
            __hx_this.context = ctx;
        }
        
        
        /// <summary>
        /// Gives access to defs, to unit definitions and to the storage that every handler reads
        /// and writes.
        /// </summary>
        public  rambo.Context context;
        
        /// <summary>
        /// Squads are created here only for items added in a finished state. An item added while
        /// "building" gets its squad later in itemStateChanged. That way each training ground is
        /// set up exactly once.
        /// </summary>
        public  virtual   void itemAdded(object item)
        {
            if (( ! string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)), "building") ) && string.Equals(haxe.lang.Runtime.toString(haxe.root.Reflect.@field(rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "TrainingGroundDef") )
            {
                this.createSquad(item);
            }
        }
        
        
        /// <summary>
        /// Mirrors itemAdded: an item removed while still "building" never received a squad, so
        /// only finished training grounds delete self/squads/&lt;itemId&gt;.
        /// </summary>
        public  virtual   void itemRemoved(object item)
        {
            if (( ! string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)), "building") ) && string.Equals(haxe.lang.Runtime.toString(haxe.root.Reflect.@field(rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "TrainingGroundDef") )
            {
                this.context.storage._delete(new haxe.root.Array(new object[]{"self", "squads", haxe.root.Std.@string(((object) (((int) (haxe.lang.Runtime.getField_f(item, "itemId", 151629774, true)) )) ))}));
            }
        }
        
        
        /// <summary>
        /// Only the previous state is inspected. Any change that leaves "building" creates the
        /// squad, whatever the new state is.
        /// </summary>
        public  virtual   void itemStateChanged(object item, object oldState)
        {
            if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)), "building") && string.Equals(haxe.lang.Runtime.toString(haxe.root.Reflect.@field(rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "TrainingGroundDef") )
            {
                this.createSquad(item);
            }
        }
        
        
        /// <summary>
        /// Runs regardless of building state, writing the item's current level under
        /// self/squads/&lt;itemId&gt;/trainingGroundLevel. The second parameter is not read.
        /// </summary>
        public  virtual   void itemLevelChanged(object item, int a)
        {
            if (string.Equals(haxe.lang.Runtime.toString(haxe.root.Reflect.@field(rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "TrainingGroundDef") )
            {
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "squads", haxe.root.Std.@string(((object) (((int) (haxe.lang.Runtime.getField_f(item, "itemId", 151629774, true)) )) )), "trainingGroundLevel"}), ((object) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
            }
        }
        
        
        /// <summary>
        /// Picks the unit def with the smallest requiredSpace from defs/units and stores a fresh
        /// squad for the item, replacing any squad already at that path.
        /// </summary>
        public  virtual   void createSquad(object item)
        {
            object unitDefs = this.context.defs._get(new haxe.root.Array(new object[]{"units"}));
            object minRequiredSpace = default(object);
            string minRequiredSpaceObj = null;
            int index = 0;
            haxe.root.Array unitNames = haxe.root.Reflect.fields(((object) (unitDefs) ));
            while (( index < unitNames.length )) {
                string unitName = haxe.lang.Runtime.toString(unitNames.__get(index));
                ++ index;
                int unitRequiredSpace = ((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(((object) (unitDefs) ), unitName), "requiredSpace", 975901415, true)) );
                // The comparison is strict, so on a tie the first unit in field order wins.
                // Example: requiredSpace values 3, 1, 1 keep the second unit.
                if ((( minRequiredSpace == default(object) ) || ((haxe.lang.Runtime.compare(((object) (unitRequiredSpace) ), minRequiredSpace) < 0))))
                {
                    minRequiredSpace = ((object) (unitRequiredSpace) );
                    minRequiredSpaceObj = unitName;
                }
            }
            
            // Stays null only when defs/units has no fields, and then nothing is written.
            if (( ! (object.ReferenceEquals(( minRequiredSpaceObj ), default(string))) ))
            {
                haxe.root.Array squadPath = new haxe.root.Array(new object[]{"self", "squads", haxe.root.Std.@string(((object) (((int) (haxe.lang.Runtime.getField_f(item, "itemId", 151629774, true)) )) ))});
                int level = ((int) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
                // The squad holds the chosen unit name and a numeric field starting at zero. The
                // state object wraps it together with the training ground's current level.
                object squad = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{minRequiredSpaceObj}, new int[]{1248019663}, new double[1]);
                object squadState = new haxe.lang.DynamicObject(new int[]{652700015}, new object[]{squad}, new int[]{1854885251}, new double[]{level});
                this.context.storage._set(squadPath, squadState);
            }
        }
        
        
        /// <summary>
        /// Dynamic field writes: the one hash handled here assigns context, and every other field
        /// falls through to the base object.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 427267567:
                {
                    this.context = ((rambo.Context) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic reads: method names come back as Closures bound to this instance, the context
        /// hash returns the field, and unknown hashes defer to the base.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 731522590:
                {
                    return new haxe.lang.Closure(this, "createSquad", 731522590);
                }
                
                
                case 698948995:
                {
                    return new haxe.lang.Closure(this, "itemLevelChanged", 698948995);
                }
                
                
                case 144021654:
                {
                    return new haxe.lang.Closure(this, "itemStateChanged", 144021654);
                }
                
                
                case 1359125197:
                {
                    return new haxe.lang.Closure(this, "itemRemoved", 1359125197);
                }
                
                
                case 472857261:
                {
                    return new haxe.lang.Closure(this, "itemAdded", 472857261);
                }
                
                
                case 427267567:
                {
                    return this.context;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic calls unpack dynargs by position, converting the level argument with toInt. The
        /// void handlers return null; unknown hashes go to the base.
        /// </summary>
        public override   object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 731522590:
                {
                    this.createSquad(dynargs.__get(0));
                    break;
                }
                
                
                case 698948995:
                {
                    this.itemLevelChanged(dynargs.__get(0), ((int) (haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
                    break;
                }
                
                
                case 144021654:
                {
                    this.itemStateChanged(dynargs.__get(0), dynargs.__get(1));
                    break;
                }
                
                
                case 1359125197:
                {
                    this.itemRemoved(dynargs.__get(0));
                    break;
                }
                
                
                case 472857261:
                {
                    this.itemAdded(dynargs.__get(0));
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
        /// Lists the instance's own field before the base's, for reflection over fields.
        /// </summary>
        public override   void __hx_getFields(haxe.root.Array baseArr)
        {
            baseArr.push("context");
            base.__hx_getFields(baseArr);
        }
        
        
    }
}
