/*
 * Holds a type string and a name for an entity definition. init only stores the name it is given
 * and does not read its Defs argument. hxSerialize and hxUnserialize write and read type, then
 * name. The __hx_ overrides expose both fields and the three methods to the haxe runtime by hashed
 * name and pass anything else to the base class.
 */
using System;


using haxe.root;

namespace rambo.battle{
    public class EntityDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Both fields are references, so skipping the initializer leaves them null, the same as
        /// the normal constructor does.
        /// </summary>
        public EntityDef(haxe.lang.EmptyObject empty)
        {
        }
        
        
        public EntityDef()
        {
            global::rambo.battle.EntityDef.__hx_ctor_rambo_battle_EntityDef(this);
        }
        
        
        public static   void __hx_ctor_rambo_battle_EntityDef(global::rambo.battle.EntityDef __hx_this)
        {
        }
        
        
        public  string type;
        
        public  string name;
        
        /// <summary>
        /// Overwrites any earlier name, including one read back by hxUnserialize.
        /// </summary>
        public virtual   void init(string name, global::rambo.battle.Defs defs)
        {
            this.name = name;
        }
        
        
        /// <summary>
        /// The order, type and then name, must match the order in hxUnserialize.
        /// </summary>
        public virtual   void hxSerialize(global::haxe.Serializer s)
        {
            s.serialize(this.type);
            s.serialize(this.name);
        }
        
        
        /// <summary>
        /// Each value read is converted with the runtime's toString, in the same order hxSerialize
        /// wrote it.
        /// </summary>
        public virtual   void hxUnserialize(global::haxe.Unserializer s)
        {
            this.type = global::haxe.lang.Runtime.toString(s.unserialize());
            this.name = global::haxe.lang.Runtime.toString(s.unserialize());
        }
        
        
        /// <summary>
        /// Handles only name and type, converting with toString. Every other hash goes to the base
        /// class.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 1224700491:
                {
                    this.name = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                case 1292432058:
                {
                    this.type = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// The three method names each return a new Closure bound to this object. name and type
        /// return their strings.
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
                
                
                case 1169898256:
                {
                    return new global::haxe.lang.Closure(this, "init", 1169898256);
                }
                
                
                case 1224700491:
                {
                    return this.name;
                }
                
                
                case 1292432058:
                {
                    return this.type;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// init expects the name at dynargs position 0 and a Defs at position 1. All three methods
        /// answer null here.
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
        /// Pushes name and type, then lets the base class append its names.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("name");
            baseArr.push("type");
            base.__hx_getFields(baseArr);
        }
    }
}
