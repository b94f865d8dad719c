/*
 * Destructible map obstacle with health, a burn counter and side effects on destruction. The
 * constructor stores an external id and a raw health that it reads as a fraction out of 10000.
 * init then turns that raw health into real hit points from stats.health and reports either
 * destruction or the health fraction to the State's event handler. changeHealth applies damage or
 * healing and keeps health in [0, stats.health]. On destruction it frees the occupancy rectangle,
 * can grant energy, damages the HQ and aborts flares. burn keeps a reference count, so overlapping
 * burn sources give one enter and one leave notification.
 */
using haxe.lang;

namespace rambo.battle.entities {
  public class Building : global::rambo.battle.entities.Obstacle {
    
    public Building(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
    }
    
    
    public Building(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
      global::rambo.battle.entities.Building.__hx_ctor_rambo_battle_entities_Building(this, def, state, id);
    }
    
    
    /// <summary>
    /// health starts at 10000 before the Obstacle constructor runs and is replaced afterwards only
    /// when state.health is non-negative, so a negative state.health means full health. extId is
    /// state.id when that is 0 or more; otherwise it is -(id + 1), so id 0 gives -1 and id 5 gives
    /// -6, keeping these values apart from the non-negative ids in state.
    /// </summary>
    public static void __hx_ctor_rambo_battle_entities_Building(global::rambo.battle.entities.Building __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id) {
      __hx_this.burnCount = 0;
      __hx_this.health = 10000;
      global::rambo.battle.entities.Obstacle.__hx_ctor_rambo_battle_entities_Obstacle(__hx_this, def, state, id);
      #line 9 "rambo-battle/src/rambo/battle/entities/Building.hx"
      __hx_this.extId = ((int) ((((state.id >= 0) ? state.id : ( -( ( id + 1 ) ) ))) ) );
      #line 10 "rambo-battle/src/rambo/battle/entities/Building.hx"
      if ((state.health >= 0)) {
        #line 11 "rambo-battle/src/rambo/battle/entities/Building.hx"
        __hx_this.health = state.health;
      }
    }
    
    
    /// <summary>
    /// Either the id from the incoming state or the negative value derived from the local id.
    /// </summary>
    public int extId;
    
    /// <summary>
    /// Holds the raw 0..10000 fraction until init runs and real hit points after it.
    /// </summary>
    public int health;
    
    public override void init() {
      #line 16 "rambo-battle/src/rambo/battle/entities/Building.hx"
      base.init();
      #line 17 "rambo-battle/src/rambo/battle/entities/Building.hx"
      // Converts the fraction into hit points using double math, truncated to int: stats.health
      // 500 with stored health 5000 gives 500 * 0.5 = 250, and 3333 gives 166.65, which becomes
      // 166. init must run exactly once, because a second call would scale the value again.
      this.health = ((int) ((((double) (( this.stats.health * ( ( ((double) (this.health) ) / ((double) (10000) ) ) )))) )) );
      #line 18 "rambo-battle/src/rambo/battle/entities/Building.hx"
      // A building loaded at 0 health only reports destruction; this path does not release
      // occupancy, grant energy or damage the HQ the way changeHealth does.
      if ((this.health <= 0)) {
        #line 19 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((global::rambo.battle.State.instance.eventHandler != null)) {
          #line 20 "rambo-battle/src/rambo/battle/entities/Building.hx"
          global::rambo.battle.State.instance.eventHandler.ObjectDestroy(this.id);
        }
      }
      else {
        #line 23 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((global::rambo.battle.State.instance.eventHandler != null)) {
          #line 24 "rambo-battle/src/rambo/battle/entities/Building.hx"
          // Reports health as a fraction of the maximum, computed in double: 250 of 500 gives 0.5.
          global::rambo.battle.State.instance.eventHandler.ObjectHit(this.id, ( ((double) (this.health) ) / ((double) (this.stats.health) ) ));
        }
      }
    }
    
    
    /// <summary>
    /// Number of burn sources currently active on this building; 0 means not burning.
    /// </summary>
    public int burnCount;
    
    /// <summary>
    /// A building can be frozen only while it still has health.
    /// </summary>
    public override bool freezable() {
      #line 29 "rambo-battle/src/rambo/battle/entities/Building.hx"
      return ( this.health > 0 );
    }
    
    
    /// <summary>
    /// A null argument counts as apply. The first apply sends the enter notification and the
    /// release that brings the count back to 0 sends the leave notification. With two flame sources
    /// the count goes 0 to 1 (enter), 1 to 2 (silent), 2 to 1 (silent) and 1 to 0 (leave).
    /// </summary>
    public virtual void burn(object apply) {
      #line 33 "rambo-battle/src/rambo/battle/entities/Building.hx"
      bool apply1 = ( (( apply == null )) || (global::haxe.lang.Runtime.toBool(apply)) );
      #line 33 "rambo-battle/src/rambo/battle/entities/Building.hx"
      if (apply1) {
        #line 34 "rambo-battle/src/rambo/battle/entities/Building.hx"
        this.burnCount = (this.burnCount + 1);
        #line 35 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((this.burnCount == 1)) {
          #line 36 "rambo-battle/src/rambo/battle/entities/Building.hx"
          this.enterBurn();
        }
      }
      else {
        #line 39 "rambo-battle/src/rambo/battle/entities/Building.hx"
        this.burnCount = (this.burnCount - 1);
        #line 40 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((this.burnCount == 0)) {
          #line 41 "rambo-battle/src/rambo/battle/entities/Building.hx"
          this.leaveBurn();
        }
      }
    }
    
    
    /// <summary>
    /// Tells the event handler that burning started; nothing is sent when no handler is attached.
    /// </summary>
    public virtual void enterBurn() {
      #line 50 "rambo-battle/src/rambo/battle/entities/Building.hx"
      if ((global::rambo.battle.State.instance.eventHandler != null)) {
        #line 51 "rambo-battle/src/rambo/battle/entities/Building.hx"
        global::rambo.battle.State.instance.eventHandler.ObjectBurn(this.id, true);
      }
    }
    
    
    /// <summary>
    /// Tells the event handler that burning ended; nothing is sent when no handler is attached.
    /// </summary>
    public virtual void leaveBurn() {
      #line 55 "rambo-battle/src/rambo/battle/entities/Building.hx"
      if ((global::rambo.battle.State.instance.eventHandler != null)) {
        #line 56 "rambo-battle/src/rambo/battle/entities/Building.hx"
        global::rambo.battle.State.instance.eventHandler.ObjectBurn(this.id, false);
      }
    }
    
    
    /// <summary>
    /// Negative change damages and positive change heals. A null addEnergy means true. Once health
    /// is 0 or below, every later call is ignored and no event is sent.
    /// </summary>
    public virtual void changeHealth(int change, object addEnergy) {
      #line 60 "rambo-battle/src/rambo/battle/entities/Building.hx"
      bool addEnergy1 = ( (( addEnergy == null )) || (global::haxe.lang.Runtime.toBool(addEnergy)) );
      #line 61 "rambo-battle/src/rambo/battle/entities/Building.hx"
      if ((this.health <= 0)) {
        #line 62 "rambo-battle/src/rambo/battle/entities/Building.hx"
        return;
      }
      #line 64 "rambo-battle/src/rambo/battle/entities/Building.hx"
      this.health = (this.health + change);
      #line 66 "rambo-battle/src/rambo/battle/entities/Building.hx"
      // Destruction branch: health is clamped to exactly 0, so the fraction reported below is 0.0.
      if ((this.health <= 0)) {
        #line 67 "rambo-battle/src/rambo/battle/entities/Building.hx"
        this.health = 0;
        #line 68 "rambo-battle/src/rambo/battle/entities/Building.hx"
        // Frees the map cells the building covered so they count as unoccupied again.
        global::rambo.battle.State.instance.occupancy.releaseRect(this.minX, this.minY, this.maxX, this.maxY);
        #line 69 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if (addEnergy1) {
          #line 70 "rambo-battle/src/rambo/battle/entities/Building.hx"
          // Energy reward is 300 scaled by the State's percent bonus, using integer math: bonus 20
          // gives 300 * 120 / 100 = 360, and bonus 0 gives 300.
          global::rambo.battle.State.instance.addEnergy(( ( 300 * ( 100 + global::rambo.battle.State.instance.energyGainBonus ) ) / 100 ));
        }
        #line 72 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((global::rambo.battle.State.instance.hq != null)) {
          #line 73 "rambo-battle/src/rambo/battle/entities/Building.hx"
          // Each destroyed building takes perBuildingDamage off the HQ, and the same energy flag
          // is passed on.
          global::rambo.battle.State.instance.hq.changeHealth(-global::rambo.battle.State.instance.perBuildingDamage, addEnergy1);
        }
        #line 75 "rambo-battle/src/rambo/battle/entities/Building.hx"
        // Flares attached to the building are cancelled once it is gone.
        this.abortFlares();
        #line 76 "rambo-battle/src/rambo/battle/entities/Building.hx"
        if ((global::rambo.battle.State.instance.eventHandler != null)) {
          #line 77 "rambo-battle/src/rambo/battle/entities/Building.hx"
          global::rambo.battle.State.instance.eventHandler.ObjectDestroy(this.id);
        }
      }
      else {
        #line 80 "rambo-battle/src/rambo/battle/entities/Building.hx"
        // Healing is capped at the maximum: 480 + 50 with stats.health 500 ends at 500.
        if ((this.health > this.stats.health)) {
          #line 81 "rambo-battle/src/rambo/battle/entities/Building.hx"
          this.health = this.stats.health;
        }
      }
      #line 84 "rambo-battle/src/rambo/battle/entities/Building.hx"
      // Sent on both branches; a destroyed building reports a fraction of 0 after its destroy
      // event.
      if ((global::rambo.battle.State.instance.eventHandler != null)) {
        #line 85 "rambo-battle/src/rambo/battle/entities/Building.hx"
        global::rambo.battle.State.instance.eventHandler.ObjectHit(this.id, ( ((double) (this.health) ) / ((double) (this.stats.health) ) ));
      }
    }
    
    
    /// <summary>
    /// Numeric dynamic setter for burnCount, health and extId; the double is truncated to int.
    /// </summary>
    public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
      switch (hash) {
        case 1104781824:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.burnCount = ((int) (value) );
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 2097555612:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.health = ((int) (value) );
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1998747356:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.extId = ((int) (value) );
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_setField_f(field, hash, value, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Boxed dynamic setter for the same three int fields, using the runtime's int conversion;
    /// other names go to the base.
    /// </summary>
    public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
      switch (hash) {
        case 1104781824:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.burnCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 2097555612:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.health = ((int) (global::haxe.lang.Runtime.toInt(value)) );
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return value;
        }
        
        
        case 1998747356:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.extId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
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
    /// Dynamic lookup returns closures for this class's methods and boxed values for its three int
    /// fields.
    /// </summary>
    public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
      switch (hash) {
        case 1681121836:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "changeHealth", 1681121836);
        }
        
        
        case 1374665958:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "leaveBurn", 1374665958);
        }
        
        
        case 1448614279:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "enterBurn", 1448614279);
        }
        
        
        case 1092621391:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "burn", 1092621391);
        }
        
        
        case 1104781824:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.burnCount;
        }
        
        
        case 1307911912:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "freezable", 1307911912);
        }
        
        
        case 1169898256:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return new global::haxe.lang.Closure(this, "init", 1169898256);
        }
        
        
        case 2097555612:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.health;
        }
        
        
        case 1998747356:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return this.extId;
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Numeric dynamic getter; the three int fields are widened to double.
    /// </summary>
    public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
      switch (hash) {
        case 1104781824:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.burnCount) );
        }
        
        
        case 2097555612:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.health) );
        }
        
        
        case 1998747356:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return ((double) (this.extId) );
        }
        
        
        default:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
        }
        
      }
    }
    
    
    /// <summary>
    /// Dynamic invocation. changeHealth receives its second argument still boxed, so a missing or
    /// null value means the energy flag is on, and burn's argument is passed through the same way.
    /// init and freezable go through the slow reflective call, and void calls return null.
    /// </summary>
    public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
      switch (hash) {
        case 1681121836:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.changeHealth(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), dynargs.__get(1));
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1374665958:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.leaveBurn();
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1448614279:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.enterBurn();
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1092621391:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          this.burn(dynargs.__get(0));
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          break;
        }
        
        
        case 1169898256:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
        }
        
        
        case 1307911912:
        {
          #line 10 "C:\\HaxeToolkit\\haxe\\std/cs/internal/HxObject.hx"
          return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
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
    
    
    /// <summary>
    /// Adds this class's field names before the base class adds its own.
    /// </summary>
    public override void __hx_getFields(global::haxe.root.Array baseArr) {
      baseArr.push("burnCount");
      baseArr.push("health");
      baseArr.push("extId");
      base.__hx_getFields(baseArr);
    }
    
  }
  
  
}
