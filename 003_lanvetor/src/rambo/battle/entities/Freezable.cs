/*
 * Map object with a freeze state counted by references. freeze with true or null increments
 * freezeCount and sends a notification on the move from 0 to 1. freeze with false decrements it
 * and sends a notification on the move from 1 to 0, so overlapping freeze sources produce a single
 * start and a single end. freezable returns false here, and subclasses can override it. The
 * reflection hooks expose freezeCount and the methods by name.
 */
using haxe.lang;

namespace rambo.battle.entities {
  public class Freezable : global::rambo.battle.entities.MapObject {
    
    public Freezable(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public Freezable(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.Freezable.__hx_ctor_rambo_battle_entities_Freezable(this, def, state, id);
    }
    
    
    /// <summary>
    /// freezeCount starts at 0 before the MapObject constructor runs.
    /// </summary>
    public static void __hx_ctor_rambo_battle_entities_Freezable(global::rambo.battle.entities.Freezable __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id) {
      __hx_this.freezeCount = 0;
      global::rambo.battle.entities.MapObject.__hx_ctor_rambo_battle_entities_MapObject(__hx_this, def, state, id);
    }
    
    
    /// <summary>
    /// Number of freeze sources currently applied; 0 means not frozen.
    /// </summary>
    public int freezeCount;
    
    /// <summary>
    /// Always false in this class; whether it is checked before freeze is called is up to the
    /// callers, since freeze itself does not check it.
    /// </summary>
    public virtual bool freezable() {
      #line 14 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
      return false;
    }
    
    
    /// <summary>
    /// A null argument counts as apply. Two overlapping freezes give a count of 0 to 1 (enter), 1
    /// to 2 (silent), 2 to 1 (silent) and 1 to 0 (leave).
    /// </summary>
    public virtual void freeze(object apply) {
      #line 18 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
      bool apply1 = ( (( apply == null )) || (global::haxe.lang.Runtime.toBool(apply)) );
      #line 18 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
      if (apply1) {
        #line 19 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        this.freezeCount = (this.freezeCount + 1);
        #line 20 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        if ((this.freezeCount == 1)) {
          #line 21 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
          this.enterFreeze();
        }
      }
      else {
        #line 24 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        this.freezeCount = (this.freezeCount - 1);
        #line 25 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        if ((this.freezeCount == 0)) {
          #line 26 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
          this.leaveFreeze();
        }
      }
    }
    
    
    /// <summary>
    /// Sends the freeze-start notification with this object's id; nothing is sent when no handler
    /// is attached.
    /// </summary>
    public virtual void enterFreeze() {
      #line 33 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
      if ((global::rambo.battle.State.instance.eventHandler != null)) {
        #line 34 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        global::rambo.battle.State.instance.eventHandler.ObjectFreeze(this.id, true);
      }
    }
    
    
    /// <summary>
    /// Sends the freeze-end notification; nothing is sent when no handler is attached.
    /// </summary>
    public virtual void leaveFreeze() {
      #line 38 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
      if ((global::rambo.battle.State.instance.eventHandler != null)) {
        #line 39 "rambo-battle/src/rambo/battle/entities/Freezable.hx"
        global::rambo.battle.State.instance.eventHandler.ObjectFreeze(this.id, false);
      }
    }
    
    
    /// <summary>
    /// Numeric dynamic setter for freezeCount; the double is truncated to int.
    /// </summary>
    public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
      switch (hash) {
        case 1422151416:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.freezeCount = ((int) (value) );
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
    /// Boxed dynamic setter for freezeCount, using the runtime's int conversion.
    /// </summary>
    public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
      switch (hash) {
        case 1422151416:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.freezeCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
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
    /// Dynamic lookup returns closures for the freeze methods and the boxed freezeCount.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 1369491118:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "leaveFreeze", 1369491118);
        }
        
        
        case 106057103:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "enterFreeze", 106057103);
        }
        
        
        case 790923863:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "freeze", 790923863);
        }
        
        
        case 1307911912:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "freezable", 1307911912);
        }
        
        
        case 1422151416:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.freezeCount;
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
      switch (hash) {
        case 1422151416:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.freezeCount) );
        }
        
        
        default:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic invocation. freeze receives its argument still boxed, so a missing or null value
    /// means apply, and freezable returns its bool boxed.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 1369491118:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.leaveFreeze();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 106057103:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.enterFreeze();
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 790923863:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.freeze(dynargs.__get(0));
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1307911912:
        {
          #line 5 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.freezable();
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
    
    
    public override void __hx_getFields(global::haxe.root.Array baseArr) {
      baseArr.push("freezeCount");
      base.__hx_getFields(baseArr);
    }
    
  }
  
  
}
