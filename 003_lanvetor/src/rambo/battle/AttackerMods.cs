/*
 * Holds per-battle modifiers for the attacking side: an array of squad stats, a string-keyed
 * ability map and an integer energy gain bonus that starts at zero. The class also overrides the
 * runtime's dynamic field hooks, so reads and writes by field name reach these three fields. Each
 * hook compares the precomputed hash of the name against the three fields it knows and passes any
 * other name to the base class.
 */
using haxe.root;

namespace rambo.battle {
  public class AttackerMods : global::haxe.lang.HxObject {
    
    /// <summary>
    /// Does not run the init routine, so energyGainBonus keeps the CLR default of 0 and squads and
    /// abils stay null.
    /// </summary>
    public AttackerMods(global::haxe.lang.EmptyObject empty) {
    }
    
    
    public AttackerMods() {
      global::rambo.battle.AttackerMods.__hx_ctor_rambo_battle_AttackerMods(this);
    }
    
    
    /// <summary>
    /// Shared init routine called by the public constructor. Only energyGainBonus is set here;
    /// squads and abils stay null until something assigns them.
    /// </summary>
    public static void __hx_ctor_rambo_battle_AttackerMods(global::rambo.battle.AttackerMods __hx_this) {
      __hx_this.energyGainBonus = 0;
    }
    
    
    public global::rambo.battle.SquadStats[] squads;
    
    public global::haxe.ds.StringMap abils;
    
    public int energyGainBonus;
    
    /// <summary>
    /// Dynamic setter for numeric values. The double is cast to int, which truncates toward zero
    /// (2.9 becomes 2, -2.9 becomes -2), while the original double is returned unchanged.
    /// </summary>
    public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
      #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      if (( hash == 2003146680 )) {
        #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
        this.energyGainBonus = ((int) (value) );
        #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
        return value;
      }
      #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      return base.__hx_setField_f(field, hash, value, handleProperties);
    }
    
    
    /// <summary>
    /// Dynamic setter for boxed values. energyGainBonus goes through the runtime's int conversion,
    /// while abils and squads are cast directly, so a value of another type throws
    /// InvalidCastException and null is stored as is.
    /// </summary>
    public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
      switch (hash) {
        case 2003146680:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.energyGainBonus = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 452278511:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.abils = ((global::haxe.ds.StringMap) (value) );
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1492251769:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.squads = ((global::rambo.battle.SquadStats[]) (value) );
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        default:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_setField(field, hash, value, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic getter; energyGainBonus comes back boxed as an int and the two reference fields are
    /// returned as stored, possibly null.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 2003146680:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.energyGainBonus;
        }
        
        
        case 452278511:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.abils;
        }
        
        
        case 1492251769:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.squads;
        }
        
        
        default:
        {
          #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Numeric getter; only energyGainBonus has a numeric form here, widened to double, and every
    /// other name goes to the base.
    /// </summary>
    public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
      #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      if (( hash == 2003146680 )) {
        #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
        return ((double) (this.energyGainBonus) );
      }
      #line 255 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
    }
    
    
    /// <summary>
    /// Appends this class's field names first and then lets the base class append its own, so the
    /// list runs from the most derived class to the least.
    /// </summary>
    public override void __hx_getFields(global::haxe.root.Array baseArr) {
      baseArr.push("energyGainBonus");
      baseArr.push("abils");
      baseArr.push("squads");
      base.__hx_getFields(baseArr);
    }
    
  }
  
  
}
