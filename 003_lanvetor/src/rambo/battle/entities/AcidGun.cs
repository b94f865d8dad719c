/*
 * Turret variant that, after each normal shot, puts acid on every live attacker near the target's
 * position and later removes it. castEffect queries the shared attackers BVH with a callback that
 * collects live, active units strictly inside the squared effect radius. It then starts acid on
 * each of them with a damage-over-time value taken from the turret's damage, and appends a
 * TimeoutEvent to the State's timeout array that, after stats.duration, stops acid on those units
 * still alive. The two nested Function classes are these callbacks, and both hold the same units
 * array, so the units collected by the query are exactly the ones later released.
 */
using haxe.root;

namespace rambo.battle.entities {
  public class AcidGun : global::rambo.battle.entities.Turret {
    
    public AcidGun(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public AcidGun(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.AcidGun.__hx_ctor_rambo_battle_entities_AcidGun(this, def, desc, id);
    }
    
    
    public static void __hx_ctor_rambo_battle_entities_AcidGun(global::rambo.battle.entities.AcidGun __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id) {
      global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
    }
    
    
    /// <summary>
    /// Runs the base shot first and then reads target's position, so the effect is centred wherever
    /// the target stands once the base shot has returned.
    /// </summary>
    public override void makeShot() {
      #line 13 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      base.makeShot();
      #line 14 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      this.castEffect(new global::rambo.battle.Vec2(this.target.posX, this.target.posY));
    }
    
    
    public virtual void castEffect(global::rambo.battle.Vec2 hitPos) {
      #line 18 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      global::rambo.battle.entities.AcidGun _gthis = this;
      #line 19 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      // damageRangeSq is a squared distance, compared in the query callback against dx*dx + dy*dy
      // so no square root is needed.
      int effectRangeSq = ((global::rambo.battle.MapObjectDef) (this._def) ).damageRangeSq;
      #line 20 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      global::haxe.root.Array units = new global::haxe.root.Array(new object[0]);
      #line 21 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      // The callback fills units as the BVH reports candidate ids; the BVH only narrows the
      // search, and the callback's own distance and liveness checks decide membership.
      global::rambo.battle.State.instance.attackersBVH.query(hitPos.x, hitPos.y, effectRangeSq, ((global::haxe.lang.Function) (new global::rambo.battle.entities.AcidGun_castEffect_18__Fun(units, hitPos, effectRangeSq)) ));
      #line 27 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      // With nobody in range, no acid is applied and no timeout is scheduled.
      if ((units.length > 0)) {
        #line 28 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        // Integer damage-over-time per unit: damage 40 with dotPercent 25 gives 1000 / 100 = 10;
        // damage 45 gives 1125 / 100 = 11, because the division truncates.
        int dot = ( this.stats.damage * ((global::rambo.battle.MapObjectDef) (this._def) ).dotPercent ) / 100;
        #line 29 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        // The turret id is passed to each unit together with the apply flag, and the removal
        // callback passes the same id.
        int activeId = this.id;
        {
          #line 30 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          int _g = 0;
          #line 30 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          while (( _g < units.length )) {
            #line 30 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
            global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (units.__get(_g)) );
            #line 30 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
            _g = (_g + 1);
            #line 31 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
            unit.acid(true, activeId, dot);
          }
        }
        #line 33 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        global::rambo.battle.State state = global::rambo.battle.State.instance;
        #line 34 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        // The event fires at the current State time plus stats.duration. Its id comes from a
        // post-increment of nextTimeoutId, so each scheduled event gets a new value.
        global::rambo.battle.TimeoutEvent @event = new global::rambo.battle.TimeoutEvent(( this.stats.duration + global::rambo.battle.State.instance.time ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.AcidGun_castEffect_31__Fun(units, dot, _gthis)) ), state.nextTimeoutId++);
        #line 34 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        // When the array is full, doubleVector replaces it before the append, so the index written
        // below is always inside the array.
        if (( state.timeoutCount >= state.timeout.Length )) {
          #line 34 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          state.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
        }
        #line 34 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
        // Stores the event at index timeoutCount and then bumps the count; the order matters,
        // since the count is both the next free slot and the number of live entries.
        state.timeout[state.timeoutCount++] = ((global::rambo.battle.TimeoutEvent) (@event) );
      }
    }
    
    
    /// <summary>
    /// Dynamic lookup returns a closure bound to this instance for castEffect and makeShot; other
    /// names go to Turret's lookup.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 1759512240:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          return new global::haxe.lang.Closure(this, "castEffect", 1759512240);
        }
        
        
        case 1123076616:
        {
          #line 13 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
        }
        
        
        default:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// makeShot is routed through the runtime's slow reflective call, while castEffect is called
    /// directly with its first argument cast to Vec2; both void paths end with null.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 1123076616:
        {
          #line 13 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1759512240:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          this.castEffect(((global::rambo.battle.Vec2) (dynargs.__get(0)) ));
          #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          break;
        }
        
        
        default:
        {
          #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
          return base.__hx_invokeField(field, hash, dynargs);
        }
        
      }
      #line 10 "rambo-battle/src/rambo/battle/entities/AcidGun.hx"
      return null;
    }
    
  }
  
  
  /// <summary>
  /// Query callback for castEffect. It holds the shared units list, the hit point and the squared
  /// radius.
  /// </summary>
  public class AcidGun_castEffect_18__Fun : global::haxe.lang.Function {
    
    public AcidGun_castEffect_18__Fun(global::haxe.root.Array units, global::rambo.battle.Vec2 hitPos, int effectRangeSq) : base(1, 1) {
      this.units = units;
      this.hitPos = hitPos;
      this.effectRangeSq = effectRangeSq;
    }
    
    
    public global::haxe.root.Array units;
    
    public global::rambo.battle.Vec2 hitPos;
    
    public int effectRangeSq;
    
    /// <summary>
    /// The id may arrive as a raw double or boxed, and the undefined marker selects which one to
    /// use. Example: hitPos (10,10), unit at (13,14) gives dx 3, dy 4 and 9 + 16 = 25. With
    /// effectRangeSq 25 that unit is left out because the test is strict, and with 26 it is kept.
    /// Dead units and INACTIVE units are always skipped. The return value is effectRangeSq as a
    /// double.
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
  /// Timeout callback that ends the acid. It walks the same units array the query filled and skips
  /// any unit whose health has already dropped to 0 or below.
  /// </summary>
  public class AcidGun_castEffect_31__Fun : global::haxe.lang.Function {
    
    public AcidGun_castEffect_31__Fun(global::haxe.root.Array units, int dot, global::rambo.battle.entities.AcidGun _gthis) : base(0, 0) {
      this.units = units;
      this.dot = dot;
      this._gthis = _gthis;
    }
    
    
    public global::haxe.root.Array units;
    
    public int dot;
    
    public global::rambo.battle.entities.AcidGun _gthis;
    
    public override object __hx_invoke0_o() {
      int _g = 0;
      while (( _g < this.units.length )) {
        global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.units.__get(_g)) );
        _g = (_g + 1);
        // Only live units get the release call, carrying the gun's id and the same dot value used
        // when the acid was applied.
        if (( unit.health > 0 )) {
          unit.acid(false, this._gthis.id, this.dot);
        }
      }
      return null;
    }
    
  }
  
  
}
