/*
 * Headquarters turret that registers itself as the only HQ in State and falls back to idle once
 * its health drops below a threshold. Destroying it calls winBattle. updateForceIdle never clears
 * forceIdle; it only ORs in the result of the defending check and enters idle while the flag is
 * set. changeHealth never grants energy for the HQ's own health change, and it calls winBattle
 * only on the move from alive to dead.
 */
using haxe.lang;

namespace rambo.battle.entities {
  public class HQ : global::rambo.battle.entities.MachineGun {
    
    public HQ(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public HQ(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.HQ.__hx_ctor_rambo_battle_entities_HQ(this, def, desc, id);
    }
    
    
    /// <summary>
    /// Runs the MachineGun constructor first and then registers itself. A second HQ throws while
    /// State.instance.hq is still set, so that field has to be cleared before another HQ is built.
    /// </summary>
    public static void __hx_ctor_rambo_battle_entities_HQ(global::rambo.battle.entities.HQ __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) {
      global::rambo.battle.entities.MachineGun.__hx_ctor_rambo_battle_entities_MachineGun(__hx_this, def, desc, id);
      if (( global::rambo.battle.State.instance.hq != null )) {
        throw global::haxe.lang.HaxeException.wrap("HQ is already set!");
      }
      global::rambo.battle.State.instance.hq = __hx_this;
      __hx_this.updateForceIdle();
    }
    
    
    /// <summary>
    /// Rechecks idling after the base init, since health can change during initialisation.
    /// </summary>
    public override void init() {
      base.init();
      this.updateForceIdle();
    }
    
    
    public virtual void updateForceIdle() {
      this.forceIdle = ( this.forceIdle || !(this.isStillDefending()) );
      if (this.forceIdle) {
        this.enterIdle();
      }
    }
    
    
    /// <summary>
    /// Threshold is gunHealth percent of max health, truncated to int: stats.health 1000 with
    /// gunHealth 30 gives 300, so health 300 still defends and 299 does not. With stats.health 999
    /// the threshold is 299.7, truncated to 299.
    /// </summary>
    public virtual bool isStillDefending() {
      return ( this.health >= ((int) (( ( this.stats.health / 100.0 ) * ((global::rambo.battle.MapObjectDef) (this._def) ).gunHealth )) ) );
    }
    
    
    /// <summary>
    /// The caller's addEnergy is ignored and false is passed to the base. wasAlive is read first so
    /// that winBattle runs only on the hit that brings health from above 0 down to 0 or below.
    /// </summary>
    public override void changeHealth(int change, object addEnergy) {
      bool wasAlive = ( this.health > 0 );
      base.changeHealth(change, false);
      if (( wasAlive && ( this.health <= 0 ) )) {
        global::rambo.battle.State.instance.winBattle();
      }
      else {
        // Once forceIdle is set, later hits skip the recheck, since the flag cannot be cleared
        // here anyway.
        if ( ! (this.forceIdle) ) {
          this.updateForceIdle();
        }
      }
    }
    
    
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 1681121836:
        {
          return new global::haxe.lang.Closure(this, "changeHealth", 1681121836);
        }
        
        
        case 1930768046:
        {
          return new global::haxe.lang.Closure(this, "isStillDefending", 1930768046);
        }
        
        
        case 444802902:
        {
          return new global::haxe.lang.Closure(this, "updateForceIdle", 444802902);
        }
        
        
        case 1169898256:
        {
          return new global::haxe.lang.Closure(this, "init", 1169898256);
        }
        
        
        default:
        {
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// init and changeHealth go through the slow reflective call, while isStillDefending and
    /// updateForceIdle are called directly.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 1169898256:
        {
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1681121836:
        {
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1930768046:
        {
          return this.isStillDefending();
        }
        
        
        case 444802902:
        {
          this.updateForceIdle();
          break;
        }
        
        
        default:
        {
          return base.__hx_invokeField(field, hash, dynargs);
        }
        
      }
      return null;
    }
    
  }
  
  
}
