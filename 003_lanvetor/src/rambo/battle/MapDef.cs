/*
 * Describes a battle map: its outer contour, optional wasteland contours, deploy contours, and
 * several string and list settings. init calls ContourDef.init on the contour, on each wasteland
 * entry and on each deploy entry, so every contour gets its vertices scaled and its bounds
 * computed. hxSerialize writes the two ContourDef arrays as haxe Arrays, or as null. hxUnserialize
 * copies them back into typed arrays and reads all seven values in the same order. The __hx_
 * overrides expose fields and methods to the runtime by hashed name.
 */
using System;


using haxe.root;

namespace rambo.battle{
    public class MapDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Skips the initializer, so selfdeployed stays null rather than becoming an empty array.
        /// </summary>
        public MapDef(haxe.lang.EmptyObject empty)
        {
        }
        
        
        public MapDef()
        {
            global::rambo.battle.MapDef.__hx_ctor_rambo_battle_MapDef(this);
        }
        
        
        /// <summary>
        /// Only selfdeployed gets a value, an empty Array. Every other field stays null until it is
        /// set.
        /// </summary>
        public static   void __hx_ctor_rambo_battle_MapDef(global::rambo.battle.MapDef __hx_this)
        {
            __hx_this.selfdeployed = new global::haxe.root.Array(new object[]{});
        }
        
        
        public  global::haxe.root.Array selfdeployed;
        
        public  string deployTransport;
        
        public  global::rambo.battle.ContourDef contour;
        
        /// <summary>
        /// May be null; both init and hxSerialize test for that.
        /// </summary>
        public  global::rambo.battle.ContourDef[] wasteland;
        
        /// <summary>
        /// Unlike wasteland, init walks this array without a null test, so it must be set before
        /// init runs. An empty array is fine and simply skips the loop.
        /// </summary>
        public  global::rambo.battle.ContourDef[] deploy;
        
        public  string terrainType;
        
        public  string prefab;
        
        /// <summary>
        /// Every call scales each contour's vertices by 8 again, since ContourDef.init works in
        /// place, so a map is initialised only once. contour must not be null.
        /// </summary>
        public virtual   void init(global::rambo.battle.Defs defs)
        {
            this.contour.init(defs);
            // When wasteland is null, no wasteland contours are touched.
            if (this.wasteland != null)
            {
                int _g = 0; global::rambo.battle.ContourDef[] _g1 = this.wasteland;
                while (_g < ((global::rambo.battle.ContourDef[]) (_g1) ).Length)
                {
                    global::rambo.battle.ContourDef t = _g1[_g];
                    
                    ++_g;
                    t.init(defs);
                }
                
            }
            
            int _g2 = 0; global::rambo.battle.ContourDef[] _g3 = this.deploy;
            while (_g2 < ((global::rambo.battle.ContourDef[]) (_g3) ).Length)
            {
                global::rambo.battle.ContourDef t1 = _g3[_g2];
                
                ++_g2;
                t1.init(defs);
            }
            
        }
        
        
        /// <summary>
        /// Writes seven values in a fixed order, which hxUnserialize must read in the same order.
        /// </summary>
        public virtual   void hxSerialize(global::haxe.Serializer s)
        {
            s.serialize(this.selfdeployed);
            s.serialize(this.deployTransport);
            s.serialize(this.contour);
            // The typed arrays are converted to haxe Arrays before writing. A null array is
            // written as null, so reading can tell a missing list from an empty one.
            s.serialize(this.wasteland == null?((object) (null) ):global::haxe.ds._Vector.Vector_Impl_.toArray<global::rambo.battle.ContourDef>(((global::rambo.battle.ContourDef[]) (this.wasteland) )));
            s.serialize(this.deploy == null?((object) (null) ):global::haxe.ds._Vector.Vector_Impl_.toArray<global::rambo.battle.ContourDef>(((global::rambo.battle.ContourDef[]) (this.deploy) )));
            s.serialize(this.terrainType);
            s.serialize(this.prefab);
        }
        
        
        /// <summary>
        /// Reads the seven values in the order hxSerialize wrote them. It does not call init, so
        /// contours are not rescaled on read.
        /// </summary>
        public virtual   void hxUnserialize(global::haxe.Unserializer s)
        {
            this.selfdeployed = ((global::haxe.root.Array) (s.unserialize()) );
            this.deployTransport = global::haxe.lang.Runtime.toString(s.unserialize());
            this.contour = ((global::rambo.battle.ContourDef) (s.unserialize()) );
            // Copies the Array element by element into a new ContourDef array of the same length.
            // A null Array leaves the field null, and an empty one gives a zero-length array.
            global::haxe.root.Array tmp = ((global::haxe.root.Array) (s.unserialize()) );
            global::rambo.battle.ContourDef[] tmp1 = default(global::rambo.battle.ContourDef[]);
            if (tmp == null)
            {
                tmp1 = ((global::rambo.battle.ContourDef[]) (null) );
            }
            else
            {
                global::rambo.battle.ContourDef[] this1 = new global::rambo.battle.ContourDef[tmp.length];
                int _g1 = 0; int _g = tmp.length;
                while (_g1 < _g)
                {
                    int i = _g1++;
                    this1[i] = ((global::rambo.battle.ContourDef) (tmp.__get(i)) );
                }
                
                tmp1 = this1;
            }
            
            this.wasteland = tmp1;
            // Rebuilds deploy the same way as wasteland, so a null written by hxSerialize comes
            // back as a null field.
            global::haxe.root.Array tmp2 = ((global::haxe.root.Array) (s.unserialize()) );
            global::rambo.battle.ContourDef[] tmp3 = default(global::rambo.battle.ContourDef[]);
            if (tmp2 == null)
            {
                tmp3 = ((global::rambo.battle.ContourDef[]) (null) );
            }
            else
            {
                global::rambo.battle.ContourDef[] this2 = new global::rambo.battle.ContourDef[tmp2.length];
                int _g3 = 0; int _g2 = tmp2.length;
                while (_g3 < _g2)
                {
                    int i1 = _g3++;
                    this2[i1] = ((global::rambo.battle.ContourDef) (tmp2.__get(i1)) );
                }
                
                tmp3 = this2;
            }
            
            this.deploy = tmp3;
            this.terrainType = global::haxe.lang.Runtime.toString(s.unserialize());
            this.prefab = global::haxe.lang.Runtime.toString(s.unserialize());
        }
        
        
        /// <summary>
        /// deploy and wasteland are cast directly, so the value must already be a ContourDef array
        /// or null, not a haxe Array.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 783733380:
                {
                    this.prefab = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                case 1966229775:
                {
                    this.terrainType = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                case 1837295143:
                {
                    this.deploy = ((global::rambo.battle.ContourDef[]) (value) );
                    return value;
                }
                
                
                case 956620229:
                {
                    this.wasteland = ((global::rambo.battle.ContourDef[]) (value) );
                    return value;
                }
                
                
                case 427764186:
                {
                    this.contour = ((global::rambo.battle.ContourDef) (value) );
                    return value;
                }
                
                
                case 1934281858:
                {
                    this.deployTransport = global::haxe.lang.Runtime.toString(value);
                    return value;
                }
                
                
                case 218058194:
                {
                    this.selfdeployed = ((global::haxe.root.Array) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Method names return a new Closure bound to this object. Field names return the stored
        /// value as it is, including the typed arrays.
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
                
                
                case 783733380:
                {
                    return this.prefab;
                }
                
                
                case 1966229775:
                {
                    return this.terrainType;
                }
                
                
                case 1837295143:
                {
                    return this.deploy;
                }
                
                
                case 956620229:
                {
                    return this.wasteland;
                }
                
                
                case 427764186:
                {
                    return this.contour;
                }
                
                
                case 1934281858:
                {
                    return this.deployTransport;
                }
                
                
                case 218058194:
                {
                    return this.selfdeployed;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// init takes a Defs at dynargs position 0. All three methods answer null here.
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
                    this.init(((global::rambo.battle.Defs) (dynargs.__get(0)) ));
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
        /// Pushes the seven field names, then lets the base class append its own.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("prefab");
            baseArr.push("terrainType");
            baseArr.push("deploy");
            baseArr.push("wasteland");
            baseArr.push("contour");
            baseArr.push("deployTransport");
            baseArr.push("selfdeployed");
            base.__hx_getFields(baseArr);
        }
    }
}
