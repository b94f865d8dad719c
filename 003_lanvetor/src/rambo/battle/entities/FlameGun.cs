/*
 * Turret variant that, after each normal shot, sets fire to every live attacker near the target's
 * position and later puts the fire out. castEffect queries the shared attackers BVH with a
 * callback that collects live, active units strictly inside the squared effect radius. It then
 * starts burning on each with a damage-over-time value taken from the turret's damage, and appends
 * a TimeoutEvent to the State's timeout array that, after stats.duration, stops burning on those
 * units still alive. Both nested Function classes hold the same units array, so the same units are
 * burned and released.
 */
using haxe.root;

namespace rambo.battle.entities {
  public class FlameGun : global::rambo.battle.entities.Turret {
    
    public FlameGun(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public FlameGun(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.FlameGun.__hx_ctor_rambo_battle_entities_FlameGun(this, def, desc, id);
    }
    
    
    public static void __hx_ctor_rambo_battle_entities_FlameGun(global::rambo.battle.entities.FlameGun __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) {
      global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
    }
    
    
    /// <summary>
    /// Runs the base shot first and then reads target's position, so the fire is centred wherever
    /// the target stands once the base shot has returned.
    /// </summary>
    public override void makeShot() {
      #line 12 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      base.makeShot();
      #line 13 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      this.castEffect(new global::rambo.battle.Vec2(this.target.posX, this.target.posY));
    }
    
    
    public virtual void castEffect(global::rambo.battle.Vec2 hitPos) {
      #line 17 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      global::rambo.battle.entities.FlameGun _gthis = this;
      #line 18 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      // Squared radius, compared in the callback against dx*dx + dy*dy without taking a square
      // root.
      int effectRangeSq = ((global::rambo.battle.MapObjectDef) (this._def) ).damageRangeSq;
      #line 19 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      global::haxe.root.Array units = new global::haxe.root.Array(new object[0]);
      #line 20 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      global::rambo.battle.State.instance.attackersBVH.query(hitPos.x, hitPos.y, effectRangeSq, ((global::haxe.lang.Function) (new global::rambo.battle.entities.FlameGun_castEffect_18__Fun(units, hitPos, effectRangeSq)) ));
      #line 26 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      // With nobody in range, no burn is applied and no timeout is scheduled.
      if ((units.length > 0)) {
        #line 27 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        // Integer damage-over-time: damage 50 with dotPercent 30 gives 1500 / 100 = 15; damage 33
        // gives 990 / 100 = 9, because the division truncates.
        int dot = ( this.stats.damage * ((global::rambo.battle.MapObjectDef) (this._def) ).dotPercent ) / 100;
        #line 28 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        int activeId = this.id;
        {
          #line 29 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          int _g = 0;
          #line 29 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          while (( _g < units.length )) {
            #line 29 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
            global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (units.__get(_g)) );
            #line 29 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
            _g = (_g + 1);
            #line 30 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
            // Starts burning with this gun's id and the computed dot; the removal callback later
            // passes the same id and dot.
            unit.burn(true, activeId, dot);
          }
        }
        #line 32 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        global::rambo.battle.State state = global::rambo.battle.State.instance;
        #line 33 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        // Fires at the current State time plus stats.duration, with the next value of
        // nextTimeoutId as its id.
        global::rambo.battle.TimeoutEvent @event = new global::rambo.battle.TimeoutEvent(( this.stats.duration + global::rambo.battle.State.instance.time ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.FlameGun_castEffect_31__Fun(units, dot, _gthis)) ), state.nextTimeoutId++);
        #line 33 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        // Replaces a full timeout array before the append so the write below stays in bounds.
        if ((state.timeoutCount >= state.timeout.Length)) {
          #line 34 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          state.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
        }
        #line 33 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
        // Writes the event at index timeoutCount, then increments the count, which is both the
        // next free slot and the number of live entries.
        state.timeout[state.timeoutCount++] = ((global::rambo.battle.TimeoutEvent) (@event) );
      }
    }
    
    
    /// <summary>
    /// Dynamic lookup returns closures for castEffect and makeShot bound to this instance.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 1759512240:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          return new global::haxe.lang.Closure(this, "castEffect", 1759512240);
        }
        
        
        case 1123076616:
        {
          #line 12 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
        }
        
        
        default:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// makeShot goes through the slow reflective call, while castEffect is called directly with its
    /// first argument cast to Vec2.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 1123076616:
        {
          #line 12 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1759512240:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          this.castEffect(((global::rambo.battle.Vec2) (dynargs.__get(0)) ));
          #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          break;
        }
        
        
        default:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
          return base.__hx_invokeField(field, hash, dynargs);
        }
        
      }
      #line 10 "rambo-battle/src/rambo/battle/entities/FlameGun.hx"
      return null;
    }
    
  }
  
  
  /// <summary>
  /// Query callback for castEffect, holding the shared units list, the hit point and the squared
  /// radius.
  /// </summary>
  public class FlameGun_castEffect_18__Fun : global::haxe.lang.Function {
    
    public FlameGun_castEffect_18__Fun(global::haxe.root.Array units, global::rambo.battle.Vec2 hitPos, int effectRangeSq) : base(1, 1) {
      this.units = units;
      this.hitPos = hitPos;
      this.effectRangeSq = effectRangeSq;
    }
    
    
    public global::haxe.root.Array units;
    
    public global::rambo.battle.Vec2 hitPos;
    
    public int effectRangeSq;
    
    /// <summary>
    /// Uses the raw double id unless a boxed value was passed. Units with no health left or in
    /// INACTIVE state are ignored. A unit exactly on the radius is excluded: with hitPos (0,0) and
    /// a unit at (6,8), 36 + 64 = 100 is not below an effectRangeSq of 100. The return value is
    /// effectRangeSq as a double.
    /// </summary>
    public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
      int objId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1) );
      global::rambo.battle.entities.Unit unit = global::rambo.battle.State.instance.attackers[objId];
      if (( ( unit.health > 0 ) && ( unit.state != global::rambo.battle.entities.UnitState.INACTIVE ) )) {
        int dx = ( unit.posX - this.hitPos.x );
        int dy = ( unit.posY - this.hitPos.y );
        if (( ( ( dx * dx ) + ( dy * dy ) ) < this.effectRangeSq )) {
          this.units.push(unit);
        }
      }
      return ((double) (this.effectRangeSq) );
    }
    
  }
  
  
  /// <summary>
  /// Timeout callback that puts the fire out on the collected units.
  /// </summary>
  public class FlameGun_castEffect_31__Fun : global::haxe.lang.Function {
    
    public FlameGun_castEffect_31__Fun(global::haxe.root.Array units, int dot, global::rambo.battle.entities.FlameGun _gthis) : base(0, 0) {
      this.units = units;
      this.dot = dot;
      this._gthis = _gthis;
    }
    
    
    public global::haxe.root.Array units;
    
    public int dot;
    
    public global::rambo.battle.entities.FlameGun _gthis;
    
    public override object __hx_invoke0_o() {
      int _g = 0;
      while (( _g < this.units.length )) {
        global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.units.__get(_g)) );
        _g = (_g + 1);
        // Units that died in the meantime get no release call; live ones get the gun's id and the
        // original dot.
        if (( unit.health > 0 )) {
          unit.burn(false, this._gthis.id, this.dot);
        }
      }
      return null;
    }
    
  }
  
  
}
