/*
 * Base class for battle objects. It holds the definition, a numeric id, an integer position and a
 * list of flares that is created only when the first flare is added. init, update and deactivate
 * are empty hooks for subclasses to override. abortFlares cancels every attached flare at once: it
 * swaps in a fresh list before calling abort on each old flare, so any add or remove made while
 * aborting goes to the new list and does not disturb the loop. The overridden reflection hooks
 * expose these fields and methods by name to the runtime.
 */
using haxe.lang;

namespace rambo.battle.entities {
  public class Entity : global::haxe.lang.HxObject {
    
    public Entity(global::haxe.lang.EmptyObject empty) {
    }
    
    
    public Entity(global::rambo.battle.EntityDef def, int id) {
      global::rambo.battle.entities.Entity.__hx_ctor_rambo_battle_entities_Entity(this, def, id);
    }
    
    
    /// <summary>
    /// flares stays null until the first addFlare; posX and posY are not set here and stay 0 until
    /// assigned.
    /// </summary>
    public static void __hx_ctor_rambo_battle_entities_Entity(global::rambo.battle.entities.Entity __hx_this, global::rambo.battle.EntityDef def, int id) {
      __hx_this.flares = null;
      __hx_this.id = id;
      __hx_this._def = def;
    }
    
    
    /// <summary>
    /// Stored as the general definition type; subclasses cast it to their own definition type to
    /// read fields such as damageRangeSq, dotPercent or hitHeal.
    /// </summary>
    public global::rambo.battle.EntityDef _def;
    
    public int id;
    
    public int posX;
    
    public int posY;
    
    /// <summary>
    /// Null until the first addFlare, which is why abortFlares checks for null.
    /// </summary>
    public global::haxe.root.Array flares;
    
    public virtual void init() {
    }
    
    
    public virtual void update() {
    }
    
    
    public virtual void deactivate() {
    }
    
    
    /// <summary>
    /// Creates the list on first use, so entities that never get a flare never allocate one.
    /// </summary>
    public virtual void addFlare(global::rambo.battle.Flare flare) {
      #line 17 "rambo-battle/src/rambo/battle/entities/Entity.hx"
      if ((this.flares == null)) {
        #line 18 "rambo-battle/src/rambo/battle/entities/Entity.hx"
        this.flares = new global::haxe.root.Array();
      }
      #line 20 "rambo-battle/src/rambo/battle/entities/Entity.hx"
      this.flares.push(flare);
    }
    
    
    /// <summary>
    /// Requires that addFlare has run at least once on this entity, since flares is null before
    /// that.
    /// </summary>
    public virtual void removeFlare(global::rambo.battle.Flare flare) {
      #line 24 "rambo-battle/src/rambo/battle/entities/Entity.hx"
      this.flares.@remove(flare);
    }
    
    
    /// <summary>
    /// Does nothing when there is no list or the list is empty.
    /// </summary>
    public virtual void abortFlares() {
      #line 27 "rambo-battle/src/rambo/battle/entities/Entity.hx"
      if (( ( this.flares != null ) && ( this.flares.length > 0 ) )) {
        #line 28 "rambo-battle/src/rambo/battle/entities/Entity.hx"
        // Keeps the old list for the loop and installs an empty one first, so the entity is clear
        // of flares even while each abort call runs.
        global::haxe.root.Array fs = this.flares;
        #line 29 "rambo-battle/src/rambo/battle/entities/Entity.hx"
        this.flares = new global::haxe.root.Array();
        {
          #line 30 "rambo-battle/src/rambo/battle/entities/Entity.hx"
          int _g = 0;
          #line 30 "rambo-battle/src/rambo/battle/entities/Entity.hx"
          while (( _g < fs.length )) {
            #line 30 "rambo-battle/src/rambo/battle/entities/Entity.hx"
            global::rambo.battle.Flare flare = ((global::rambo.battle.Flare) (fs.__get(_g)) );
            #line 30 "rambo-battle/src/rambo/battle/entities/Entity.hx"
            _g = (_g + 1);
            #line 31 "rambo-battle/src/rambo/battle/entities/Entity.hx"
            flare.abort();
          }
        }
      }
    }
    
    
    /// <summary>
    /// Numeric dynamic setter for posY, posX and id; the double is truncated to int.
    /// </summary>
    public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
      switch (hash) {
        case 1247577157:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.posY = ((int) (value) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1247577156:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.posX = ((int) (value) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 23515:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.id = ((int) (value) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_setField_f(field, hash, value, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Boxed dynamic setter. Integer fields go through the runtime's int conversion, while flares
    /// and _def are cast directly, so a wrong type throws InvalidCastException.
    /// </summary>
    public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
      switch (hash) {
        case 941752293:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.flares = ((global::haxe.root.Array) (value) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1247577157:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.posY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1247577156:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.posX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 23515:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.id = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1058504390:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this._def = ((global::rambo.battle.EntityDef) (value) );
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_setField(field, hash, value, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic lookup. Methods come back as closures bound to this instance and fields come back as
    /// their current values.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 610018229:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "abortFlares", 610018229);
        }
        
        
        case 12587498:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "removeFlare", 12587498);
        }
        
        
        case 2078890733:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "addFlare", 2078890733);
        }
        
        
        case 941752293:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.flares;
        }
        
        
        case 1006722100:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "deactivate", 1006722100);
        }
        
        
        case 117802505:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "update", 117802505);
        }
        
        
        case 1169898256:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "init", 1169898256);
        }
        
        
        case 1247577157:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.posY;
        }
        
        
        case 1247577156:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.posX;
        }
        
        
        case 23515:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.id;
        }
        
        
        case 1058504390:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this._def;
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Numeric dynamic getter for the three int fields, widened to double.
    /// </summary>
    public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
      switch (hash) {
        case 1247577157:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.posY) );
        }
        
        
        case 1247577156:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.posX) );
        }
        
        
        case 23515:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.id) );
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic invocation of this class's methods; flare arguments are cast from the first dynamic
    /// argument, and every call here returns null.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 610018229:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.abortFlares();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 12587498:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.removeFlare(((global::rambo.battle.Flare) (dynargs.__get(0)) ));
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 2078890733:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.addFlare(((global::rambo.battle.Flare) (dynargs.__get(0)) ));
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1006722100:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.deactivate();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 117802505:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.update();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1169898256:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.init();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_invokeField(field, hash, dynargs);
        }
        
      }
      #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      return null;
    }
    
    
    /// <summary>
    /// Adds this class's field names before the base class adds its own.
    /// </summary>
    public override void __hx_getFields(global::haxe.root.Array baseArr) {
      baseArr.push("flares");
      baseArr.push("posY");
      baseArr.push("posX");
      baseArr.push("id");
      baseArr.push("_def");
      base.__hx_getFields(baseArr);
    }
    
  }
  
  
}
