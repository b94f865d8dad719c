/*
 * Unit that sets its target on fire for as long as it attacks and heals itself each time it
 * shoots. enterAttack runs the base transition and then looks at the resulting state. In ATTACK it
 * burns the target as a Building, in ATTACK_UNIT it burns it as a Unit, and in either case it sets
 * targetBurn. exitAttack acts only when targetBurn is set: it clears the flag and schedules a
 * TimeoutEvent 3000 after the current State time that releases the burn on the same target if the
 * target is still alive. makeShot and makeShotAtUnit each call selfHeal after the base shot.
 */
using haxe.root;

namespace rambo.battle.entities {
  public class FlameThrower : global::rambo.battle.entities.Unit {
    
    public FlameThrower(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public FlameThrower(global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.FlameThrower.__hx_ctor_rambo_battle_entities_FlameThrower(this, def, level, posX, posY, squadId, id, levelDef);
    }
    
    
    /// <summary>
    /// targetBurn is cleared before the Unit constructor runs, so no burn is considered applied at
    /// creation.
    /// </summary>
    public static void __hx_ctor_rambo_battle_entities_FlameThrower(global::rambo.battle.entities.FlameThrower __hx_this, global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef) {
      __hx_this.targetBurn = false;
      global::rambo.battle.entities.Unit.__hx_ctor_rambo_battle_entities_Unit(__hx_this, def, level, posX, posY, squadId, id, levelDef);
    }
    
    
    /// <summary>
    /// True from the moment enterAttack applies a burn until exitAttack schedules its release; it
    /// pairs each burn apply with exactly one delayed release.
    /// </summary>
    public bool targetBurn;
    
    public override void enterAttack() {
      #line 15 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      base.enterAttack();
      #line 16 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      // Checked after the base call because the base transition decides which attack state, if
      // any, the unit is in; in any other state no burn is applied.
      if ((global::rambo.battle.entities.UnitState.ATTACK == this.state)) {
        #line 17 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        this.targetBurn = true;
        #line 18 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        ((global::rambo.battle.entities.Building) (this.target) ).burn(true);
      }
      else {
        #line 19 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        if ((global::rambo.battle.entities.UnitState.ATTACK_UNIT == this.state)) {
          #line 20 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
          this.targetBurn = true;
          #line 21 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
          ((global::rambo.battle.entities.Unit) (this.target) ).burn(true, null, null);
        }
      }
    }
    
    
    public override void exitAttack() {
      #line 25 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      // Exiting an attack that applied no burn schedules nothing, and the flag is cleared first so
      // a second exit does not schedule a second release.
      if (this.targetBurn) {
        #line 26 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        this.targetBurn = false;
        #line 28 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        // The callback keeps this reference instead of reading this.target when it fires, so the
        // release reaches the target that was actually burned.
        global::rambo.battle.entities.Entity target = this.target;
        #line 29 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        global::rambo.battle.State state = global::rambo.battle.State.instance;
        #line 30 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        // The release fires 3000 after the current State time and takes the next value of
        // nextTimeoutId.
        global::rambo.battle.TimeoutEvent @event = new global::rambo.battle.TimeoutEvent(( 3000 + global::rambo.battle.State.instance.time ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.FlameThrower_exitAttack_29__Fun(target)) ), state.nextTimeoutId++);
        #line 30 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        // Replaces a full timeout array before appending so the write stays in bounds.
        if ((state.timeoutCount >= state.timeout.Length)) {
          #line 31 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
          state.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
        }
        #line 30 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        state.timeout[state.timeoutCount++] = ((global::rambo.battle.TimeoutEvent) (@event) );
      }
    }
    
    
    public override void makeShot() {
      #line 34 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      base.makeShot();
      #line 35 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      this.selfHeal();
    }
    
    
    public override void makeShotAtUnit() {
      #line 38 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      base.makeShotAtUnit();
      #line 39 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      this.selfHeal();
    }
    
    
    /// <summary>
    /// Heals only while below maximum health. The amount is damage times hitHeal percent in integer
    /// math: damage 30 with hitHeal 50 gives 1500 / 100 = 15. addEnergy is passed as null.
    /// </summary>
    public virtual void selfHeal() {
      #line 42 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
      if ((this.health < this.stats.health)) {
        #line 43 "rambo-battle/src/rambo/battle/entities/FlameThrower.hx"
        this.changeHealth(( ( this.stats.damage * ((global::rambo.battle.UnitDef) (this._def) ).hitHeal ) / 100 ), null);
      }
    }
    
    
    /// <summary>
    /// Boxed dynamic setter for targetBurn, using the runtime's bool conversion.
    /// </summary>
    public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
      switch (hash) {
        case 458272832:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.targetBurn = global::haxe.lang.Runtime.toBool(value);
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_setField(field, hash, value, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic lookup returns closures for this class's methods and the boxed flag for targetBurn.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 854562516:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "selfHeal", 854562516);
        }
        
        
        case 1400943935:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
        }
        
        
        case 1123076616:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
        }
        
        
        case 546935174:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "exitAttack", 546935174);
        }
        
        
        case 926793472:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "enterAttack", 926793472);
        }
        
        
        case 458272832:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.targetBurn;
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// The four overridden attack and shot methods go through the slow reflective call, while
    /// selfHeal is called directly.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 546935174:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 926793472:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1123076616:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1400943935:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 854562516:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.selfHeal();
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_invokeField(field, hash, dynargs);
        }
        
      }
      #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
      return null;
    }
    
    
    public override void __hx_getFields(global::haxe.root.Array baseArr) {
      baseArr.push("targetBurn");
      base.__hx_getFields(baseArr);
    }
    
  }
  
  
  /// <summary>
  /// Delayed burn release scheduled by exitAttack, holding the target as it was when the attack
  /// ended.
  /// </summary>
  public class FlameThrower_exitAttack_29__Fun : global::haxe.lang.Function {
    
    public FlameThrower_exitAttack_29__Fun(global::rambo.battle.entities.Entity tgt) : base(0, 0) {
      this.tgt = tgt;
    }
    
    
    public global::rambo.battle.entities.Entity tgt;
    
    public override object __hx_invoke0_o() {
      // Tries Building first. Anything else is cast straight to Unit, so a target of some third
      // type would throw InvalidCastException.
      global::rambo.battle.entities.Building building = ( ((object) (this.tgt) ) as global::rambo.battle.entities.Building );
      if (( building != null )) {
        // A target that is already dead gets no release call.
        if (( building.health > 0 )) {
          building.burn(false);
        }
      }
      else {
        global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.tgt) );
        if (( unit.health > 0 )) {
          unit.burn(false, null, null);
        }
      }
      return null;
    }
    
  }
  
  
}
