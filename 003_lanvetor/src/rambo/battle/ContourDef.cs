/*
 * Describes a polygon outline by its vertices and keeps its bounding box. init multiplies every
 * vertex's x and y by 8 in place, computes min and max over the scaled points, and sets inited.
 * getRealVerts, getRealMin and getRealMax divide by 8 and return Vec2f values in the original
 * units. getRealVerts checks inited to know whether the stored vertices are already scaled.
 * MapDef.init calls init on each of its contours.
 */
using System;


using haxe.root;

namespace rambo.battle{
    public class ContourDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Skips the initializer, so min and max stay null instead of holding new Vec2 objects, and
        /// inited stays false.
        /// </summary>
        public ContourDef(haxe.lang.EmptyObject empty)
        {
        }
        
        
        public ContourDef()
        {
            global::rambo.battle.ContourDef.__hx_ctor_rambo_battle_ContourDef(this);
        }
        
        
        /// <summary>
        /// Gives min and max fresh Vec2 objects and sets inited to false. verts stays null and must
        /// be assigned before init or getRealVerts.
        /// </summary>
        public static   void __hx_ctor_rambo_battle_ContourDef(global::rambo.battle.ContourDef __hx_this)
        {
            __hx_this.inited = false;
            __hx_this.max = new global::rambo.battle.Vec2(((object) (null) ), ((object) (null) ));
            __hx_this.min = new global::rambo.battle.Vec2(((object) (null) ), ((object) (null) ));
        }
        
        
        /// <summary>
        /// Holds Vec2 objects that init rewrites in place.
        /// </summary>
        public  global::haxe.root.Array verts;
        
        public  global::rambo.battle.Vec2 min;
        
        public  global::rambo.battle.Vec2 max;
        
        /// <summary>
        /// Set only at the very end of init, and read by getRealVerts.
        /// </summary>
        public  bool inited;
        
        /// <summary>
        /// Reads verts[0] before the loop, so at least one vertex is needed. It replaces min and
        /// max with new objects rather than editing the ones the constructor made. A second call
        /// multiplies the vertices by 8 again.
        /// </summary>
        public virtual   void init(global::rambo.battle.Defs defs)
        {
            // min and max both start at the first vertex scaled by 8, which is exactly what the
            // loop produces for that vertex. So the starting point is always a real vertex and the
            // box only grows from there.
            this.min = new global::rambo.battle.Vec2(((object) (((global::rambo.battle.Vec2) (this.verts.__get(0)) ).x * 8 )), ((object) (((global::rambo.battle.Vec2) (this.verts.__get(0)) ).y * 8 )));
            this.max = new global::rambo.battle.Vec2(((object) (((global::rambo.battle.Vec2) (this.verts.__get(0)) ).x * 8 )), ((object) (((global::rambo.battle.Vec2) (this.verts.__get(0)) ).y * 8 )));
            int _g = 0; global::haxe.root.Array _g1 = this.verts;
            while (_g < _g1.length)
            {
                global::rambo.battle.Vec2 p = ((global::rambo.battle.Vec2) (_g1.__get(_g)) );
                
                ++_g;
                // The multiplication writes into the Vec2 objects stored in verts, so any code
                // holding those objects sees the scaled values. Example: (3, -2) becomes (24,
                // -16).
                p.x *= 8;
                p.y *= 8;
                // Example: vertices (1,4), (3,-2) and (2,5) scale to (8,32), (24,-16) and (16,40),
                // giving min (8,-16) and max (24,40).
                global::rambo.battle.Vec2 min = this.min;
                if (p.x < min.x)
                {
                    min.x = p.x;
                }
                
                if (p.y < min.y)
                {
                    min.y = p.y;
                }
                
                global::rambo.battle.Vec2 max = this.max;
                if (p.x > max.x)
                {
                    max.x = p.x;
                }
                
                if (p.y > max.y)
                {
                    max.y = p.y;
                }
                
            }
            
            this.inited = true;
        }
        
        
        /// <summary>
        /// Builds a new array on every call. Before init the vertices are copied as they are; after
        /// init each coordinate is divided by 8d, so (24,-16) gives (3.0,-2.0).
        /// </summary>
        public virtual   global::haxe.root.Array getRealVerts()
        {
            global::haxe.root.Array arr = new global::haxe.root.Array();
            int _g = 0; global::haxe.root.Array _g1 = this.verts;
            while (_g < _g1.length)
            {
                global::rambo.battle.Vec2 p = ((global::rambo.battle.Vec2) (_g1.__get(_g)) );
                
                ++_g;
                arr.push((this.inited ? new global::rambo.battle.Vec2f(((object) (p.x / 8d) ), ((object) (p.y / 8d) )) : new global::rambo.battle.Vec2f(((object) (p.x) ), ((object) (p.y) )) ));
            }
            
            return arr;
        }
        
        
        /// <summary>
        /// Always divides by 8, whether or not init has run. Before init the result comes from the
        /// Vec2 the constructor created.
        /// </summary>
        public virtual   global::rambo.battle.Vec2f getRealMin()
        {
            return new global::rambo.battle.Vec2f(((object) (this.min.x / 8d) ), ((object) (this.min.y / 8d) ));
        }
        
        
        /// <summary>
        /// Like getRealMin, this divides by 8 regardless of inited. After the example in init it
        /// returns (3.0, 5.0).
        /// </summary>
        public virtual   global::rambo.battle.Vec2f getRealMax()
        {
            return new global::rambo.battle.Vec2f(((object) (this.max.x / 8d) ), ((object) (this.max.y / 8d) ));
        }
        
        
        /// <summary>
        /// min, max and verts are cast directly, and inited goes through toBool. Setting verts this
        /// way does not reset inited or the bounding box.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 390887279:
                {
                    this.inited = global::haxe.lang.Runtime.toBool(value);
                    return value;
                }
                
                
                case 5442212:
                {
                    this.max = ((global::rambo.battle.Vec2) (value) );
                    return value;
                }
                
                
                case 5443986:
                {
                    this.min = ((global::rambo.battle.Vec2) (value) );
                    return value;
                }
                
                
                case 878831266:
                {
                    this.verts = ((global::haxe.root.Array) (value) );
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
        /// object or the boxed bool.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 1467476976:
                {
                    return new global::haxe.lang.Closure(this, "getRealMax", 1467476976);
                }
                
                
                case 1467478750:
                {
                    return new global::haxe.lang.Closure(this, "getRealMin", 1467478750);
                }
                
                
                case 1199223534:
                {
                    return new global::haxe.lang.Closure(this, "getRealVerts", 1199223534);
                }
                
                
                case 1169898256:
                {
                    return new global::haxe.lang.Closure(this, "init", 1169898256);
                }
                
                
                case 390887279:
                {
                    return this.inited;
                }
                
                
                case 5442212:
                {
                    return this.max;
                }
                
                
                case 5443986:
                {
                    return this.min;
                }
                
                
                case 878831266:
                {
                    return this.verts;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Methods that return a value hand it back as an object. init takes a Defs at dynargs
        /// position 0 and answers null.
        /// </summary>
        public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 1467476976:
                {
                    return this.getRealMax();
                }
                
                
                case 1467478750:
                {
                    return this.getRealMin();
                }
                
                
                case 1199223534:
                {
                    return this.getRealVerts();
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
        /// Pushes the four field names, then the base class's names.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("inited");
            baseArr.push("max");
            baseArr.push("min");
            baseArr.push("verts");
            base.__hx_getFields(baseArr);
        }
    }
}
