/*
 * Simulates a single unit advanced tick by tick: update dispatches on state.index to handlers that
 * move it between approaching, waiting and attacking through enterApproach, enterAttack and
 * targetReached. Moves are claimed in State.instance.occupancy, split into straight legs around
 * blocking map objects by updateSubGoal, and interpolated against State.instance.time by
 * updateMovement. Shots become TimeoutEvent entries on the shared State, and stacked status
 * effects are counters whose first apply and last removal run enter and leave hooks. A negative
 * squadId gives the unit its own stats and home point; otherwise stats and targets come from its
 * squad.
 */
using System;
using haxe.ds;
using Math = System.Math;
using rambo.battle.entities;

namespace rambo.battle.entities {
    /// <summary>
    /// All fields are public and changed in place by the methods below; the __hx_ members at the
    /// end also expose them by name hash. Every time value here is compared against
    /// State.instance.time.
    /// </summary>
    public class Unit : Entity {
        /// <summary>
        /// Index into State.instance.squads when zero or more. A negative value changes several
        /// paths. The constructor builds private stats, records defenderPos and claims the spawn
        /// cell. Death grants energy. Target search goes through selectDefenderTarget instead of
        /// the squad's target list.
        /// </summary>
        public int squadId;
        public int level;
        /// <summary>
        /// Current behaviour; update dispatches on state.index. It starts IDLE for a negative
        /// squadId and INACTIVE otherwise. RETREATED is set only in targetReached, and changeHealth
        /// ignores units in that state.
        /// </summary>
        public global::rambo.battle.entities.UnitState state;
        /// <summary>
        /// Current hit points, kept by changeHealth between 0 and stats.health; at zero or below,
        /// update does nothing.
        /// </summary>
        public int health;
        /// <summary>
        /// Both start at 0. On death explode runs only when deathExplosionDamage is above zero, and
        /// it uses deathExplosionRange as a radius in position units.
        /// </summary>
        public int deathExplosionRange;
        public int deathExplosionDamage;
        /// <summary>
        /// Percent multipliers where 100 is normal speed. moveSpeedup divides leg durations in
        /// updateSubGoal, and shotSpeedup divides shot delays, periods and reloads. enterEnrage
        /// raises both and leaveEnrage resets them to 100.
        /// </summary>
        public int moveSpeedup;
        public int shotSpeedup;
        /// <summary>
        /// For squad units this is the squad's squadStats.hero or squadStats.unit object itself, so
        /// every unit of that kind built for the squad reads the same instance. Standalone units
        /// get their own.
        /// </summary>
        public global::rambo.battle.UnitStats stats;
        /// <summary>
        /// Entity being approached or attacked. A Unit target selects the *_UNIT states; the other
        /// handlers cast it to Building.
        /// </summary>
        public global::rambo.battle.entities.Entity target;
        /// <summary>
        /// When set, the unit removes itself from this Flare on reaching its goal and on death.
        /// </summary>
        public global::rambo.battle.Flare targetFlare;
        /// <summary>
        /// Set by orders; while true, _refreshTarget skips the periodic rescan. cancelTarget clears
        /// it.
        /// </summary>
        public bool forceTarget;
        /// <summary>
        /// True while targetPosX/targetPosY is claimed in State.instance.occupancy with the def's
        /// cellSize. Each release in this class is guarded by it and followed by clearing it or
        /// claiming a new point.
        /// </summary>
        public bool targetPosOccupied;
        /// <summary>
        /// Destination of the current move. moveTo records it even while stunned, so leaveStun and
        /// the enrage hooks can re-issue the same move later.
        /// </summary>
        public int targetPosX;
        public int targetPosY;
        /// <summary>
        /// The current straight leg runs from (subGoalStartX, subGoalStartY) at subGoalStartAt to
        /// (subGoalEndX, subGoalEndY) at subGoalEndAt. subGoalObj is the obstacle the leg steers
        /// around. When it is non-null, reaching the leg end plans another leg instead of finishing
        /// the move.
        /// </summary>
        public global::rambo.battle.entities.MapObject subGoalObj;
        public int subGoalStartAt;
        public int subGoalStartX;
        public int subGoalStartY;
        public int subGoalEndAt;
        public int subGoalEndX;
        public int subGoalEndY;
        /// <summary>
        /// Time the next shot is due. The attack loops advance it by period or burstReload, each
        /// scaled by shotSpeedup.
        /// </summary>
        public int nextShot;
        /// <summary>
        /// Shots remaining in the current burst; 0 means the next due shot starts a new burst of
        /// def.burstLength.
        /// </summary>
        public int shotsLeft;
        /// <summary>
        /// Set by orderRetreat. It halves movement speed, stops target refresh and turns arrival
        /// into RETREATED.
        /// </summary>
        public bool retreating;
        /// <summary>
        /// Home point of standalone units. updateApproachUnit uses it as the leash centre, and
        /// updateTarget uses it as the return point when no target is found; it stays null for
        /// squad units.
        /// </summary>
        public global::rambo.battle.Vec2 defenderPos;
        /// <summary>
        /// Set only by deployAt; orderRetreat uses it to single out INACTIVE units that were never
        /// deployed.
        /// </summary>
        public bool deployed;
        /// <summary>
        /// Earliest time updateIdle may search again; retries are 1000 time units apart.
        /// </summary>
        public int nextIdleTick;
        /// <summary>
        /// Earliest time of the next target scan; both selectors and _refreshTarget move it forward
        /// by def.targetUpdatePeriod.
        /// </summary>
        public int nextScan;
        /// <summary>
        /// Target position when updateTargetPos last ran, starting at -1. updateApproachUnit
        /// re-plans once the target strays more than 16 from it.
        /// </summary>
        public int orgTargetX;
        public int orgTargetY;
        /// <summary>
        /// Reference counts for stacked effects. Each apply adds one and each removal subtracts
        /// one, and only the 0-to-1 and 1-to-0 steps call the matching enter or leave method.
        /// </summary>
        public int shockCount;
        public int freezeCount;
        public int healCount;
        public int smokeCount;
        public int enrageCount;
        /// <summary>
        /// acidDot is the summed per-tick damage of all distinct acid sources, and update subtracts
        /// it from health every tick. acidDotMap counts applications per source id, so a source's
        /// value is added only once however often it stacks.
        /// </summary>
        public int acidDot;
        public global::haxe.ds.IntMap acidDotMap;
        /// <summary>
        /// burnCount counts every burn application for the enter and leave hooks. burnDot and
        /// burnDotMap merge repeats per source the same way as acid.
        /// </summary>
        public int burnCount;
        public int burnDot;
        public global::haxe.ds.IntMap burnDotMap;
        /// <summary>
        /// Runs no setup; fields keep their language defaults until the static helper or the
        /// reflective setters fill them.
        /// </summary>
        public Unit(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        /// <summary>
        /// Delegates to the public static helper, which takes the instance as a parameter, so the
        /// same setup can also be applied to an instance built with the empty constructor.
        /// </summary>
        public Unit(global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::rambo.battle.entities.Unit.__hx_ctor_rambo_battle_entities_Unit(this, def, level, posX, posY, squadId, id, levelDef);
        }
        
        /// <summary>
        /// Field defaults come first, then the Entity setup with def and id, then position, state
        /// and stats. Stats come from one of three sources. Standalone units copy level values from
        /// levelDef or def.levels at the given level. Hero units share their squad's hero stats,
        /// and other units share the squad's unit stats. Standalone units also claim their spawn
        /// cell. Last, UnitCreate reports the position divided by 8 (posX 40 gives 5.0) and the
        /// squad's extId, or -1.
        /// </summary>
        public static void __hx_ctor_rambo_battle_entities_Unit(global::rambo.battle.entities.Unit __hx_this, global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef) {
            __hx_this.burnDotMap = new global::haxe.ds.IntMap();
            __hx_this.burnDot = 0;
            __hx_this.burnCount = 0;
            __hx_this.acidDotMap = new global::haxe.ds.IntMap();
            __hx_this.acidDot = 0;
            __hx_this.enrageCount = 0;
            __hx_this.smokeCount = 0;
            __hx_this.healCount = 0;
            __hx_this.freezeCount = 0;
            __hx_this.shockCount = 0;
            __hx_this.orgTargetY = -1;
            __hx_this.orgTargetX = -1;
            __hx_this.nextScan = 0;
            __hx_this.nextIdleTick = 0;
            __hx_this.deployed = false;
            __hx_this.defenderPos = null;
            __hx_this.shotsLeft = 0;
            __hx_this.forceTarget = false;
            __hx_this.targetFlare = null;
            __hx_this.target = null;
            __hx_this.deathExplosionDamage = 0;
            __hx_this.deathExplosionRange = 0;
            // Entity setup runs after the resets above and before the position is written, so the
            // spawn position assigned next wins over any position set there.
            global::rambo.battle.entities.Entity.__hx_ctor_rambo_battle_entities_Entity(__hx_this, def, id);
            __hx_this.level = level;
            __hx_this.squadId = squadId;
            __hx_this.posX = posX;
            __hx_this.posY = posY;
            // Standalone units start IDLE and search on their first update. Squad units start
            // INACTIVE and nothing in update moves them out of it.
            __hx_this.state = ( (__hx_this.squadId < 0) ? global::rambo.battle.entities.UnitState.IDLE : global::rambo.battle.entities.UnitState.INACTIVE );
            __hx_this.stats = new global::rambo.battle.UnitStats(def);
            // Standalone units keep the UnitStats built from def and overwrite only the
            // level-dependent fields. A given levelDef replaces the lookup in def.levels.
            if ((__hx_this.squadId < 0)) {
                if ((levelDef != null)) {
                    __hx_this.stats.health = levelDef.health;
                    __hx_this.stats.damage = levelDef.damage;
                    __hx_this.stats.heal = levelDef.heal;
                } else {
                    // Without levelDef, def.levels is looked up by level once for each of the
                    // three stats.
                    var _this = def.levels;
                    global::rambo.battle.UnitLevelDef def1 = ((global::rambo.battle.UnitLevelDef) (_this.@get(level)) );
                    __hx_this.stats.health = def1.health;
                    var _this1 = def.levels;
                    global::rambo.battle.UnitLevelDef def2 = ((global::rambo.battle.UnitLevelDef) (_this1.@get(level)) );
                    __hx_this.stats.damage = def2.damage;
                    var _this2 = def.levels;
                    global::rambo.battle.UnitLevelDef def3 = ((global::rambo.battle.UnitLevelDef) (_this2.@get(level)) );
                    __hx_this.stats.heal = def3.heal;
                }
                // Speed and timing fields come straight from def, and mineArmour starts at 0 for
                // standalone units.
                __hx_this.stats.speed = def.speed;
                __hx_this.stats.shotDelay = def.shotDelay;
                __hx_this.stats.period = def.period;
                __hx_this.stats.burstReload = def.burstReload;
                __hx_this.stats.mineArmour = 0;
            } else if (def.isHero) {
                // Squad units discard the UnitStats built above and take the squad's shared
                // object, so a change to it later applies to every unit that holds it.
                __hx_this.stats = ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(squadId)) ).squadStats.hero;
            } else {
                __hx_this.stats = ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(squadId)) ).squadStats.unit;
            }
            // Speedups start at 100 percent and health starts full. The destination and leg end
            // are the spawn point with subGoalEndAt 0, so the first updateMovement at a time of 0
            // or more simply finishes there.
            __hx_this.moveSpeedup = 100;
            __hx_this.shotSpeedup = 100;
            __hx_this.health = __hx_this.stats.health;
            __hx_this.target = null;
            __hx_this.targetPosOccupied = false;
            __hx_this.targetPosX = posX;
            __hx_this.targetPosY = posY;
            __hx_this.subGoalObj = null;
            __hx_this.subGoalStartAt = 0;
            __hx_this.subGoalStartX = 0;
            __hx_this.subGoalStartY = 0;
            __hx_this.subGoalEndAt = 0;
            __hx_this.subGoalEndX = posX;
            __hx_this.subGoalEndY = posY;
            __hx_this.nextShot = 0;
            __hx_this.retreating = false;
            // Only standalone units remember a home point and claim a cell now; squad units first
            // claim one in moveTo.
            if ((__hx_this.squadId < 0)) {
                __hx_this.defenderPos = new global::rambo.battle.Vec2(posX, posY);
                global::rambo.battle.State.instance.occupancy.occupyPoint(posX, posY, def.cellSize);
                __hx_this.targetPosOccupied = true;
            }
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                // The client-facing position is the internal one divided by 8; standalone units
                // report -1 instead of a squad extId.
                global::rambo.battle.State.instance.eventHandler.UnitCreate(def.name, id, new global::rambo.battle.Vec2f((((double) (posX) ) / 8.0), (((double) (posY) ) / 8.0)), ( (((int) (__hx_this.squadId) ) < 0) ? ( -1 ) : ( ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(squadId)) ).extId ) ));
            }
        }
        
        
        /// <summary>
        /// Returns health as a fraction of stats.health, e.g. 25 of 100 gives 0.25. The division is
        /// in double, so a stats.health of 0 yields infinity or NaN rather than throwing.
        /// </summary>
        public virtual double getRelativeHealth() {
            return (((double) (this.health) ) / ((double) (this.stats.health) ));
        }
        
        
        /// <summary>
        /// Only moves the unit and marks it deployed; it claims no cell, sends no event and leaves
        /// the state unchanged.
        /// </summary>
        public virtual void deployAt(global::rambo.battle.Vec2 pos) {
            this.deployed = true;
            this.posX = pos.x;
            this.posY = pos.y;
        }
        
        
        /// <summary>
        /// Applies a signed change, negative for damage. Dead or RETREATED units ignore it. Results
        /// above stats.health are clamped, e.g. 90 + 30 with a cap of 100 gives 100. Reaching 0
        /// runs the death sequence once, because later calls see health at or below 0 and return.
        /// UnitHit follows every accepted change, including the killing one. A null energyBonus
        /// means a bonus of 0.
        /// </summary>
        public virtual void changeHealth(int change, object energyBonus) {
            int bonus = ((energyBonus == null) ? 0 : ((int) (global::haxe.lang.Runtime.toInt(energyBonus)) ));
            if (( ( this.health <= 0 ) || ( this.state == global::rambo.battle.entities.UnitState.RETREATED ) )) {
                return;
            }
            this.health += change;
            // Death order: the explosion runs while position and squad are intact, standalone
            // units grant energy, abortFlares runs, the squad is told, UnitDestroy is sent, and
            // deactivate comes last to release the claimed cell and clear the target.
            if ((this.health <= 0)) {
                this.health = 0;
                if ((this.deathExplosionDamage > 0)) {
                    this.explode();
                }
                if ((this.squadId < 0)) {
                    // The energy grant scales by percent with integer division: a bonus of 20
                    // gives 300 * 120 / 100 = 360. Dead standalone heroes are also recorded by id
                    // in deadDefenderHeroes.
                    global::rambo.battle.State.instance.addEnergy(( ( 300 * ( 100 + bonus ) ) / 100 ));
                    if (((global::rambo.battle.UnitDef) (this._def) ).isHero) {
                        global::rambo.battle.State.instance.deadDefenderHeroes.@set(this.id, true);
                    }
                }
                this.abortFlares();
                if ((this.squadId >= 0)) {
                    ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(this.squadId)) ).unitDestroyed(((global::rambo.battle.entities.Unit) (this) ));
                }
                if ((global::rambo.battle.State.instance.eventHandler != null)) {
                    global::rambo.battle.State.instance.eventHandler.UnitDestroy(this.id);
                }
                // The flare check is separate from abortFlares, so a unit registered on
                // targetFlare is removed from it on death as well.
                if ((this.targetFlare != null)) {
                    this.targetFlare.removeUnit(((global::rambo.battle.entities.Unit) (this) ));
                }
                this.deactivate();
            } else if ((this.health > this.stats.health)) {
                this.health = this.stats.health;
            }
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitHit(this.id, this.getRelativeHealth());
            }
        }
        
        
        /// <summary>
        /// Area effect at the dying unit's position. Standalone units query attackersBVH within
        /// deathExplosionRange. Squad units query objBVH with the range widened by 8 and then
        /// defendersBVH with the plain range, so a range of 24 gives squared radii 1024 and 576.
        /// The one-element stack array is handed to both callbacks, so anything the first leaves in
        /// it is seen by the second.
        /// </summary>
        public virtual void explode() {
            global::rambo.battle.entities.Unit _gthis = this;
            int exRangeObj = ( this.deathExplosionRange + 8 );
            int exRangeObjSq = ( exRangeObj * exRangeObj );
            int exRange = this.deathExplosionRange;
            int exRangeSq = ( exRange * exRange );
            int exDamage = this.deathExplosionDamage;
            int[] stack = new int[]{0};
            if ((this.squadId < 0)) {
                global::rambo.battle.State.instance.attackersBVH.query(this.posX, this.posY, exRangeSq, new global::rambo.battle.entities.Unit_explode_191__Fun(stack, exRangeSq, exDamage, _gthis));
            } else {
                global::rambo.battle.State.instance.objBVH.query(this.posX, this.posY, exRangeObjSq, new global::rambo.battle.entities.Unit_explode_202__Fun(stack, exRangeObjSq, exRangeSq, exDamage, _gthis));
                global::rambo.battle.State.instance.defendersBVH.query(this.posX, this.posY, exRangeSq, new global::rambo.battle.entities.Unit_explode_219__Fun(stack, exRangeSq, exDamage, _gthis));
            }
        }
        
        
        /// <summary>
        /// Records (x, y) as the destination even when frozen or shocked, so the move can be
        /// resumed later. When free to move, the old claim is released before the new one is made,
        /// so moving to the same point keeps exactly one claim. Then updateSubGoal plans the first
        /// leg from the current position.
        /// </summary>
        public virtual void moveTo(int x, int y) {
            int prevx = this.targetPosX;
            int prevy = this.targetPosY;
            this.targetPosX = x;
            this.targetPosY = y;
            if (( this.freezeCount <= 0 )) {
                if (( this.shockCount <= 0 )) {
                    if (this.targetPosOccupied) {
                        global::rambo.battle.State.instance.occupancy.releasePoint(prevx, prevy, ((global::rambo.battle.UnitDef) (this._def) ).cellSize);
                    }
                    global::rambo.battle.State.instance.occupancy.occupyPoint(this.targetPosX, this.targetPosY, ((global::rambo.battle.UnitDef) (this._def) ).cellSize);
                    this.targetPosOccupied = true;
                    this.updateSubGoal();
                }
            }
        }
        
        
        /// <summary>
        /// Does nothing while stunned, so the unit stops mid-leg. Otherwise the position is linear
        /// in time with integer division: start 0 at time 1000, end 80 at 2000 and time 1500 give
        /// (0*500 + 80*500) / 1000 = 40.
        /// </summary>
        public virtual void updateMovement() {
            if (( ( this.freezeCount > 0 ) || ( this.shockCount > 0 ) )) {
                return;
            }
            // Any leg whose end time has arrived takes this branch, including a zero-length one,
            // so the interpolation below only runs while the end is still ahead.
            if ((global::rambo.battle.State.instance.time >= this.subGoalEndAt)) {
                this.subGoalReached();
            } else {
                this.posY = ( ( this.subGoalStartY * ( this.subGoalEndAt - global::rambo.battle.State.instance.time ) ) + ( this.subGoalEndY * ( global::rambo.battle.State.instance.time - this.subGoalStartAt ) ) ) / ( this.subGoalEndAt - this.subGoalStartAt );
                this.posX = ( ( this.subGoalStartX * ( this.subGoalEndAt - global::rambo.battle.State.instance.time ) ) + ( this.subGoalEndX * ( global::rambo.battle.State.instance.time - this.subGoalStartAt ) ) ) / ( this.subGoalEndAt - this.subGoalStartAt );
            }
        }
        
        
        /// <summary>
        /// Snaps exactly onto the leg end, dropping interpolation rounding. A leg that went around
        /// an obstacle is followed by a new plan toward the destination; a direct leg means the
        /// destination is reached.
        /// </summary>
        public virtual void subGoalReached() {
            this.posX = this.subGoalEndX;
            this.posY = this.subGoalEndY;
            if ((this.subGoalObj != null)) {
                this.updateSubGoal();
            } else {
                this.targetReached();
            }
        }
        
        
        /// <summary>
        /// Plans one straight leg toward targetPosX/targetPosY. It raycasts through objBVH, and the
        /// callback can report a blocking MapObject through pathBlocking. When something blocks,
        /// the waypoint becomes a corner or edge point of that object's box and the ray is cast
        /// again toward it. The loop stops when the ray is clear or the same object blocks twice in
        /// a row. Leg time is integer distance * 100000 / speed / moveSpeedup, halved while
        /// retreating: distance 50, speed 500 and 100 percent give 100, or 50 when retreating.
        /// </summary>
        public virtual void updateSubGoal() {
            global::rambo.battle.entities.Unit _gthis = this;
            // Drops the previous obstacle and pins the old leg end to the current position first,
            // so nothing of the earlier leg carries into this plan.
            this.cancelSubGoal();
            // One-element arrays serve as cells the raycast callback can read and write, because
            // the callback object holds the same array references.
            int[] pathTargetX = new int[]{this.targetPosX};
            int[] pathTargetY = new int[]{this.targetPosY};
            global::rambo.battle.entities.MapObject pathSubGoalObj = null;
            while (true) {
                global::rambo.battle.entities.MapObject[] pathBlocking = new global::rambo.battle.entities.MapObject[]{null};
                // A fresh blocker slot and HitResult are made for every cast, so a clear ray
                // leaves pathBlocking[0] null and ends the loop.
                global::rambo.battle.HitResult[] pathHit = new global::rambo.battle.HitResult[]{new global::rambo.battle.HitResult(800, 1, false)};
                global::rambo.battle.State.instance.objBVH.raycast(this.posX, this.posY, pathTargetX[0], pathTargetY[0], new global::rambo.battle.entities.Unit_updateSubGoal_275__Fun(pathTargetY, pathTargetX, pathHit, pathBlocking, _gthis));
                if ((pathBlocking[0] == null)) {
                    break;
                }
                // The sign of this cross product, between the vector to the final destination and
                // the vector to the blocker's position, picks the side to pass on. The two
                // branches choose corners in opposite rotational order. For a unit above the box
                // (posY <= minY, posX between the edges), this branch heads for (minX, minY) and
                // the other for (maxX, minY).
                if (( ( this.targetPosX - this.posX ) * ( pathBlocking[0].posY - this.posY ) ) < ( ( this.targetPosY - this.posY ) * ( pathBlocking[0].posX - this.posX ) )) {
                    if (( ( this.posX > pathBlocking[0].minX ) && ( this.posY <= pathBlocking[0].minY ) )) {
                        pathTargetX[0] = pathBlocking[0].minX;
                        pathTargetY[0] = pathBlocking[0].minY;
                    } else if (( ( this.posX <= pathBlocking[0].minX ) && ( this.posY < pathBlocking[0].maxY ) )) {
                        pathTargetX[0] = pathBlocking[0].minX;
                        pathTargetY[0] = pathBlocking[0].maxY;
                    } else if (( ( this.posX < pathBlocking[0].maxX ) && ( this.posY >= pathBlocking[0].maxY ) )) {
                        pathTargetX[0] = pathBlocking[0].maxX;
                        pathTargetY[0] = pathBlocking[0].maxY;
                    } else if (( ( this.posX >= pathBlocking[0].maxX ) && ( this.posY > pathBlocking[0].minY ) )) {
                        pathTargetX[0] = pathBlocking[0].maxX;
                        pathTargetY[0] = pathBlocking[0].minY;
                    } else {
                        if (( ( this.posX - pathBlocking[0].minX ) < ( pathBlocking[0].maxX - this.posX ) )) {
                            pathTargetX[0] = pathBlocking[0].minX;
                        } else {
                            pathTargetX[0] = pathBlocking[0].maxX;
                        }
                        if (( ( this.posY - pathBlocking[0].minY ) < ( pathBlocking[0].maxY - this.posY ) )) {
                            pathTargetY[0] = pathBlocking[0].minY;
                        } else {
                            pathTargetY[0] = pathBlocking[0].maxY;
                        }
                        if ((global::System.Math.Abs(((double) ( pathTargetX[0] - this.posX ))) < global::System.Math.Abs(((double) ( pathTargetY[0] - this.posY ))))) {
                            pathTargetY[0] = this.posY;
                        } else {
                            pathTargetX[0] = this.posX;
                        }
                    }
                } else if (( ( this.posX < pathBlocking[0].maxX ) && ( this.posY <= pathBlocking[0].minY ) )) {
                    pathTargetX[0] = pathBlocking[0].maxX;
                    pathTargetY[0] = pathBlocking[0].minY;
                } else if (( ( this.posX <= pathBlocking[0].minX ) && ( this.posY > pathBlocking[0].minY ) )) {
                    pathTargetX[0] = pathBlocking[0].minX;
                    pathTargetY[0] = pathBlocking[0].minY;
                } else if (( ( this.posX > pathBlocking[0].minX ) && ( this.posY >= pathBlocking[0].maxY ) )) {
                    pathTargetX[0] = pathBlocking[0].minX;
                    pathTargetY[0] = pathBlocking[0].maxY;
                } else if (( ( this.posX >= pathBlocking[0].maxX ) && ( this.posY < pathBlocking[0].maxY ) )) {
                    pathTargetX[0] = pathBlocking[0].maxX;
                    pathTargetY[0] = pathBlocking[0].maxY;
                } else {
                    if (( ( this.posX - pathBlocking[0].minX ) < ( pathBlocking[0].maxX - this.posX ) )) {
                        pathTargetX[0] = pathBlocking[0].minX;
                    } else {
                        pathTargetX[0] = pathBlocking[0].maxX;
                    }
                    if (( ( this.posY - pathBlocking[0].minY ) < ( pathBlocking[0].maxY - this.posY ) )) {
                        pathTargetY[0] = pathBlocking[0].minY;
                    } else {
                        pathTargetY[0] = pathBlocking[0].maxY;
                    }
                    if ((global::System.Math.Abs(((double) ( pathTargetX[0] - this.posX ))) < global::System.Math.Abs(((double) ( pathTargetY[0] - this.posY ))))) {
                        pathTargetY[0] = this.posY;
                    } else {
                        pathTargetX[0] = this.posX;
                    }
                }
                // Stops when the same object blocks the ray toward its own corner, so the leg then
                // aims at that corner even though the ray is not clear. A different blocker
                // restarts the corner choice against that new object.
                if ((pathSubGoalObj == pathBlocking[0])) {
                    break;
                }
                pathSubGoalObj = pathBlocking[0];
            }
            int dx = ( pathTargetX[0] - this.posX );
            int dy = ( pathTargetY[0] - this.posY );
            // pathSubGoalObj is null when the first ray was clear, which tells subGoalReached
            // whether to plan again.
            this.moveToSubgoal(pathTargetX[0], pathTargetY[0], ((int) (((double) (((int) global::System.Math.Sqrt((double) (( dx * dx ) + ( dy * dy )))) * 1000 * 100)) / ((double) this.stats.speed) / this.moveSpeedup / (this.retreating ? 2 : 1))), pathSubGoalObj);
        }
        
        
        /// <summary>
        /// Starts a leg from the current position at the current time; a subGoalTime of 0 makes the
        /// next updateMovement finish it at once. UnitMove reports both endpoints divided by 8
        /// together with the start and end times.
        /// </summary>
        public virtual void moveToSubgoal(int subGoalX, int subGoalY, int subGoalTime, global::rambo.battle.entities.MapObject subGoalObj) {
            this.subGoalStartAt = global::rambo.battle.State.instance.time;
            this.subGoalStartX = this.posX;
            this.subGoalStartY = this.posY;
            this.subGoalEndAt = ( this.subGoalStartAt + subGoalTime );
            this.subGoalEndX = subGoalX;
            this.subGoalEndY = subGoalY;
            this.subGoalObj = subGoalObj;
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitMove(this.id, new global::rambo.battle.Vec2f((((double) (this.subGoalStartX) ) / 8.0), (((double) (this.subGoalStartY) ) / 8.0)), this.subGoalStartAt, new global::rambo.battle.Vec2f((((double) (this.subGoalEndX) ) / 8.0), (((double) (this.subGoalEndY) ) / 8.0)), this.subGoalEndAt);
            }
        }
        
        
        /// <summary>
        /// Makes the leg end where the unit stands and drops the obstacle, so a later
        /// subGoalReached stops here instead of re-planning. The timing fields are left as they
        /// are.
        /// </summary>
        public virtual void cancelSubGoal() {
            this.subGoalObj = null;
            this.subGoalEndX = this.posX;
            this.subGoalEndY = this.posY;
        }
        
        
        /// <summary>
        /// Per-tick entry point. Dead units do nothing. Acid damage comes first and can kill, in
        /// which case the state handler is skipped. The state's index then selects one handler;
        /// indices 0 and 8 and any unknown index do nothing.
        /// </summary>
        public override void update() {
            if ((this.health <= 0)) {
                return;
            }
            if ((this.acidDot != 0)) {
                this.changeHealth(( -(this.acidDot) ), null);
                if ((this.health <= 0)) {
                    return;
                }
            }
            switch ((((int) (this.state.index) ))) {
                case 0:
                {
                    break;
                }
                
                case 1:
                {
                    this.updateIdle();
                    break;
                }
                
                case 2:
                {
                    this.updateApproach();
                    break;
                }
                
                case 3:
                {
                    this.updateApproachUnit();
                    break;
                }
                
                case 4:
                {
                    this.updateAttackWait();
                    break;
                }
                
                case 5:
                {
                    this.updateAttackUnitWait();
                    break;
                }
                
                case 6:
                {
                    this.updateAttack();
                    break;
                }
                
                case 7:
                {
                    this.updateAttackUnit();
                    break;
                }
                
                case 8:
                {
                    break;
                }
                
                default:
                {
                    break;
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Only the two attack states, indices 6 and 7, have exit work. enterApproach, enterAttack,
        /// orderTargetPos and deactivate all call this before changing state.
        /// </summary>
        public virtual void exitState() {
            switch ((((int) (this.state.index) ))) {
                case 6:
                case 7:
                {
                    this.exitAttack();
                    break;
                }
                
                default:
                {
                    break;
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Runs when a move completes. The unit first leaves its flare. With a target it starts
        /// attacking. When retreating it deactivates, becomes RETREATED and tells the squad.
        /// Otherwise it searches for a new target.
        /// </summary>
        public virtual void targetReached() {
            if ((this.targetFlare != null)) {
                this.targetFlare.removeUnit(((global::rambo.battle.entities.Unit) (this) ));
            }
            if ((this.target != null)) {
                this.enterAttack();
            } else if (this.retreating) {
                this.deactivate();
                // RETREATED is assigned after deactivate because deactivate sets INACTIVE;
                // swapping the two would leave the unit INACTIVE.
                this.state = global::rambo.battle.entities.UnitState.RETREATED;
                ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(this.squadId)) ).unitRetreated(((global::rambo.battle.entities.Unit) (this) ));
            } else {
                this.updateTarget(null);
                // updateTarget may already have changed the state to IDLE, to INACTIVE, or to an
                // attack state through updateTargetPos, so the approach flavour is only refined
                // while the state is still APPROACH.
                if ((this.state == global::rambo.battle.entities.UnitState.APPROACH)) {
                    global::rambo.battle.entities.UnitState state = null;
                    global::rambo.battle.entities.Entity _hx_tmp = this.target;
                    if (((_hx_tmp is global::rambo.battle.entities.Unit))) {
                        state = global::rambo.battle.entities.UnitState.APPROACH_UNIT;
                    } else {
                        state = global::rambo.battle.entities.UnitState.APPROACH;
                    }
                    this.state = state;
                }
            }
        }
        
        
        /// <summary>
        /// Searches once per 1000 time units; with nextIdleTick starting at 0, the first update
        /// searches at once.
        /// </summary>
        public virtual void updateIdle() {
            if ((global::rambo.battle.State.instance.time >= this.nextIdleTick)) {
                this.enterApproach(null);
                this.nextIdleTick = ( global::rambo.battle.State.instance.time + 1000 );
            }
        }
        
        
        /// <summary>
        /// Exits the old state, sets APPROACH, then takes newTarget or searches when it is null.
        /// updateTarget can start moving, find the target already in reach and enter an attack, or
        /// fall back to IDLE or INACTIVE. For that reason APPROACH_UNIT is set only when a target
        /// exists and the state is still APPROACH.
        /// </summary>
        public virtual void enterApproach(global::rambo.battle.entities.Entity newTarget) {
            this.exitState();
            this.state = global::rambo.battle.entities.UnitState.APPROACH;
            this.updateTarget(newTarget);
            if ( ( ( this.target != null ) && ( this.state == global::rambo.battle.entities.UnitState.APPROACH ) ) ) {
                global::rambo.battle.entities.UnitState state = null;
                global::rambo.battle.entities.Entity _hx_tmp = this.target;
                if (((_hx_tmp is global::rambo.battle.entities.Unit))) {
                    state = global::rambo.battle.entities.UnitState.APPROACH_UNIT;
                } else {
                    state = global::rambo.battle.entities.UnitState.APPROACH;
                }
                this.state = state;
            }
        }
        
        
        /// <summary>
        /// Approach toward a non-unit target. A destroyed building triggers a fresh search, a
        /// switch made by _refreshTarget ends this tick, and otherwise the unit keeps moving.
        /// </summary>
        public virtual void updateApproach() {
            global::rambo.battle.entities.Building building = ((global::rambo.battle.entities.Building) (this.target) );
            if ( ( ( building != null ) && ( building.health <= 0 ) ) ) {
                this.enterApproach(null);
                return;
            }
            if (this._refreshTarget()) {
                return;
            }
            this.updateMovement();
        }
        
        
        /// <summary>
        /// Chasing a unit: gives up when the target is missing, dead, INACTIVE or RETREATED.
        /// </summary>
        public virtual void updateApproachUnit() {
            global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.target) );
            if ( ( ( ( ( unit == null ) || ( unit.health <= 0 ) ) || ( unit.state == global::rambo.battle.entities.UnitState.INACTIVE ) ) || ( unit.state == global::rambo.battle.entities.UnitState.RETREATED ) ) ) {
                this.enterApproach(null);
                return;
            }
            if (this._refreshTarget()) {
                return;
            }
            // Standalone units also give up once the target is farther than aggroRangeSq from
            // defenderPos, which ties their chase to their home point.
            if ((this.squadId < 0)) {
                int dx = ( this.defenderPos.x - unit.posX );
                int dy = ( this.defenderPos.y - unit.posY );
                if ((( dx * dx + (( dy * dy ))) > ((global::rambo.battle.UnitDef) (this._def) ).aggroRangeSq)) {
                    this.enterApproach(null);
                    return;
                }
            }
            // Re-plans once the target has moved more than 16 from where it stood when the route
            // was planned, since 256 = 16 * 16. A move of (12, 10) gives 244 and keeps the route;
            // (16, 1) gives 257 and re-plans. Afterwards subGoalStartAt moves 100 earlier while
            // subGoalEndAt stays, so the leg is interpolated as if already under way.
            int updateRange = ( this.orgTargetX - this.target.posX );
            int updateRangeY = ( this.orgTargetY - this.target.posY );
            if ((( updateRange * updateRange + (( updateRangeY * updateRangeY ))) > 256)) {
                this.updateTargetPos();
                this.subGoalStartAt -= 100;
            }
            this.updateMovement();
        }
        
        
        /// <summary>
        /// Enters an attack or a waiting state. While the unit is frozen, shocked or smoked, or its
        /// unit target is smoked, it waits instead of firing.
        /// </summary>
        public virtual void enterAttack() {
            this.exitState();
            global::rambo.battle.entities.Unit unit = this.target as global::rambo.battle.entities.Unit;
            if ( ( ( ( this.freezeCount > 0 ) || ( this.shockCount > 0 ) ) || ( this.smokeCount > 0 ) ) || ( ( unit != null ) && ( unit.smokeCount > 0 ) ) ) {
                this.state = ( (unit != null) ? global::rambo.battle.entities.UnitState.ATTACK_UNIT_WAIT : global::rambo.battle.entities.UnitState.ATTACK_WAIT );
                return;
            }
            this.state = ( (unit != null) ? global::rambo.battle.entities.UnitState.ATTACK_UNIT : global::rambo.battle.entities.UnitState.ATTACK );
            int nextShotLatest = this.nextShot;
            int nextShotEarliest = ((int) (global::rambo.battle.State.instance.time + ((double) (this.stats.shotDelay * 100) ) / ((double) (this.shotSpeedup) )));
            // The next shot is due no sooner than shotDelay scaled by shotSpeedup: shotDelay 500
            // at 150 percent gives time + 333. A later nextShot already pending is kept, so
            // re-entering the attack cannot cut a reload short.
            this.nextShot = ( ( nextShotLatest > nextShotEarliest ) ? nextShotLatest : nextShotEarliest );
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.entities.Entity _hx_tmp1 = this.target;
                bool _g = (_hx_tmp1 is global::rambo.battle.entities.Building);
                // The last argument tells the event handler whether the target is a Building.
                global::rambo.battle.State.instance.eventHandler.UnitAttack(this.id, this.target.id, _g);
            }
        }
        
        
        /// <summary>
        /// Waits while the unit itself is smoked, frozen or shocked, then re-enters the attack once
        /// all three are clear. A missing or destroyed building sends it back to searching.
        /// </summary>
        public virtual void updateAttackWait() {
            global::rambo.battle.entities.Building building = ((global::rambo.battle.entities.Building) (this.target) );
            if ( ( ( building == null ) || ( building.health <= 0 ) ) ) {
                this.enterApproach(null);
                return;
            }
            if (( ( ( this.smokeCount <= 0 ) && ( this.freezeCount <= 0 ) ) && ( this.shockCount <= 0 ) )) {
                this.enterAttack();
                return;
            }
        }
        
        
        /// <summary>
        /// Like the building wait, but it also drops a target that has moved beyond rangeMaxSq and
        /// keeps waiting while the target unit is smoked.
        /// </summary>
        public virtual void updateAttackUnitWait() {
            global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.target) );
            if ( ( ( ( ( unit == null ) || ( unit.health <= 0 ) ) || ( unit.state == global::rambo.battle.entities.UnitState.INACTIVE ) ) || ( unit.state == global::rambo.battle.entities.UnitState.RETREATED ) ) ) {
                this.enterApproach(null);
                return;
            }
            int rangeX = ( this.posX - this.target.posX );
            int rangeY = ( this.posY - this.target.posY );
            if ((( ( rangeX * rangeX + (( rangeY * rangeY )) ) > ((global::rambo.battle.UnitDef) (this._def) ).rangeMaxSq))) {
                this.enterApproach(null);
                return;
            }
            if (( ( ( ( this.smokeCount <= 0 ) && ( unit.smokeCount <= 0 ) ) && ( this.freezeCount <= 0 ) ) && ( this.shockCount <= 0 ) )) {
                this.enterAttack();
                return;
            }
        }
        
        
        /// <summary>
        /// Fires at a building. The while loop catches up on every shot due since the last tick, so
        /// one long tick can fire several. shotsLeft refills to def.burstLength at each burst
        /// start. Within a burst, shots are period apart, and after the last one burstReload is
        /// added, both scaled by 100 / shotSpeedup. With burstLength 3, period 200 and burstReload
        /// 1000 at 100 percent, shots fall at t, t+200 and t+400, and the next burst starts at
        /// t+1400.
        /// </summary>
        public virtual void updateAttack() {
            global::rambo.battle.entities.Building building = ((global::rambo.battle.entities.Building) (this.target) );
            if ( ( ( building == null ) || ( building.health <= 0 ) ) ) {
                this.enterApproach(null);
                return;
            }
            if (this._refreshTarget()) {
                return;
            }
            // Stun or smoke arriving mid-attack goes through enterAttack, which moves a unit with
            // a building target into ATTACK_WAIT.
            if ( ( ( ( this.smokeCount > 0 ) || ( this.freezeCount > 0 ) ) || ( this.shockCount > 0 ) ) ) {
                this.enterAttack();
                return;
            }
            while ((global::rambo.battle.State.instance.time >= this.nextShot)) {
                if ((this.shotsLeft == 0)) {
                    this.shotsLeft = ((global::rambo.battle.UnitDef) (this._def) ).burstLength;
                    // Fire start and end events are sent only for bursts longer than one shot.
                    if ( ( ( ((global::rambo.battle.UnitDef) (this._def) ).burstLength > 1 ) && ( global::rambo.battle.State.instance.eventHandler != null ) ) ) {
                        global::rambo.battle.State.instance.eventHandler.UnitFireStart(this.id);
                    }
                }
                this.makeShot();
                this.shotsLeft--;
                if ((this.shotsLeft <= 0)) {
                    if ( ( ( ((global::rambo.battle.UnitDef) (this._def) ).burstLength > 1 ) && ( global::rambo.battle.State.instance.eventHandler != null ) ) ) {
                        global::rambo.battle.State.instance.eventHandler.UnitFireEnd(this.id);
                    }
                    // The |0 leaves the int unchanged, and the division truncates: burstReload
                    // 1000 at 150 percent adds 666.
                    this.nextShot += ((int) ((( ( ( ( ( this.stats.burstReload * 100 ) )|0) ) ) / this.shotSpeedup) ));
                } else {
                    this.nextShot += ((int) ((( ( ( ( ( this.stats.period * 100 ) )|0) ) ) / this.shotSpeedup) ));
                }
            }
        }
        
        
        /// <summary>
        /// Same burst loop as updateAttack, with checks for a moving unit target. Leaving
        /// rangeMaxSq restarts the approach, and smoke on either unit leads through enterAttack to
        /// ATTACK_UNIT_WAIT.
        /// </summary>
        public virtual void updateAttackUnit() {
            global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.target) );
            if ( ( ( ( ( unit == null ) || ( unit.health <= 0 ) ) || ( unit.state == global::rambo.battle.entities.UnitState.INACTIVE ) ) || ( unit.state == global::rambo.battle.entities.UnitState.RETREATED ) ) ) {
                this.enterApproach(null);
                return;
            }
            if (this._refreshTarget()) {
                return;
            }
            int rangeX = ( this.posX - this.target.posX );
            int rangeY = ( this.posY - this.target.posY );
            if ((( ( rangeX * rangeX + (( rangeY * rangeY )) ) > ((global::rambo.battle.UnitDef) (this._def) ).rangeMaxSq))) {
                this.enterApproach(null);
                return;
            }
            if ( ( ( (  ( ( this.smokeCount > 0 ) || ( unit.smokeCount > 0 ) ) || ( this.freezeCount > 0 ) ) || ( this.shockCount > 0 ) ) )) {
                this.enterAttack();
                return;
            }
            while ((global::rambo.battle.State.instance.time >= this.nextShot)) {
                if ((this.shotsLeft == 0)) {
                    this.shotsLeft = ((global::rambo.battle.UnitDef) (this._def) ).burstLength;
                    if ( ( ( ((global::rambo.battle.UnitDef) (this._def) ).burstLength > 1 ) && ( global::rambo.battle.State.instance.eventHandler != null ) ) ) {
                        global::rambo.battle.State.instance.eventHandler.UnitFireStart(this.id);
                    }
                }
                this.makeShotAtUnit();
                this.shotsLeft--;
                if ((this.shotsLeft <= 0)) {
                    if ( ( ( ((global::rambo.battle.UnitDef) (this._def) ).burstLength > 1 ) && ( global::rambo.battle.State.instance.eventHandler != null ) ) ) {
                        global::rambo.battle.State.instance.eventHandler.UnitFireEnd(this.id);
                    }
                    this.nextShot += ((int) ((( ( ( ( ( this.stats.burstReload * 100 ) )|0) ) ) / this.shotSpeedup) ));
                } else {
                    this.nextShot += ((int) ((( ( ( ( ( this.stats.period * 100 ) )|0) ) ) / this.shotSpeedup) ));
                }
            }
        }
        
        
        /// <summary>
        /// Hook that exitState calls when leaving an attack state; in this class it does nothing.
        /// </summary>
        public virtual void exitAttack() {
        }
        
        
        /// <summary>
        /// Schedules one shot at the building target. Flight time is the truncated distance * 1000
        /// / projectileSpeed: distance 60 at speed 300 gives 200, and a projectileSpeed of 0 throws
        /// DivideByZeroException. Damage is read now into an int, so later stat changes do not
        /// alter shots already in flight.
        /// </summary>
        public virtual void makeShot() {
            int shotStartTime = global::rambo.battle.State.instance.time;
            global::rambo.battle.entities.Building targetObj = ((global::rambo.battle.entities.Building) (this.target) );
            int shotDistX = ( this.posX - targetObj.posX );
            int shotDistY = ( this.posY - targetObj.posY );
            int shotTime = ((int) global::System.Math.Sqrt((double) (( shotDistX * shotDistX ) + ( shotDistY * shotDistY )))) * 1000 / ((global::rambo.battle.UnitDef) (this._def) ).projectileSpeed;
            int shotDamage = this.stats.damage;
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitShotOn(this.id, targetObj.id, true, shotTime);
            }
            global::rambo.battle.State gameState = global::rambo.battle.State.instance;
            // Each shot takes a fresh id from nextTimeoutId. When the timeout array is full it is
            // replaced by the result of doubleVector_rambo_battle_TimeoutEvent before the event is
            // appended at index timeoutCount, due at start + flight time.
            int id = gameState.nextTimeoutId++;
            if ((gameState.timeoutCount >= gameState.timeout.Length)) {
                gameState.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gameState.timeout);
            }
            int i = gameState.timeoutCount++;
            global::rambo.battle.TimeoutEvent value = new global::rambo.battle.TimeoutEvent(( shotStartTime + shotTime ), new global::rambo.battle.entities.Unit_makeShot_629__Fun(targetObj, shotDamage), id);
            gameState.timeout[i] = value;
        }
        
        
        /// <summary>
        /// Same scheduling as makeShot for a Unit target, with false as the building flag. The
        /// target's position is read at firing time, so flight time uses the distance at that
        /// moment.
        /// </summary>
        public virtual void makeShotAtUnit() {
            int shotStartTime = global::rambo.battle.State.instance.time;
            global::rambo.battle.entities.Unit targetObj = ((global::rambo.battle.entities.Unit) (this.target) );
            int shotDistX = ( this.posX - targetObj.posX );
            int shotDistY = ( this.posY - targetObj.posY );
            int shotTime = ((int) global::System.Math.Sqrt((double) (( shotDistX * shotDistX ) + ( shotDistY * shotDistY )))) * 1000 / ((global::rambo.battle.UnitDef) (this._def) ).projectileSpeed;
            int shotDamage = this.stats.damage;
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitShotOn(this.id, targetObj.id, false, shotTime);
            }
            global::rambo.battle.State gameState = global::rambo.battle.State.instance;
            int id = gameState.nextTimeoutId++;
            if ((gameState.timeoutCount >= gameState.timeout.Length)) {
                gameState.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gameState.timeout);
            }
            int i = gameState.timeoutCount++;
            global::rambo.battle.TimeoutEvent value = new global::rambo.battle.TimeoutEvent(( shotStartTime + shotTime ), new global::rambo.battle.entities.Unit_makeShotAtUnit_642__Fun(targetObj, shotDamage), id);
            gameState.timeout[i] = value;
        }
        
        
        /// <summary>
        /// Picks among the squad's candidate targets. It keeps the two nearest by squared distance
        /// in sorted order, drops the second when it is more than 16 farther than the first, then
        /// chooses one at random with the shared seed. It returns null when the squad offers none.
        /// Every call also moves nextScan forward.
        /// </summary>
        public virtual global::rambo.battle.entities.Entity selectAttackerTarget() {
            this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.UnitDef) (this._def) ).targetUpdatePeriod );
            int num = 0;
            global::rambo.battle.entities.Entity[] targetChoice = new global::rambo.battle.entities.Entity[]{null, null};
            int[] distChoice = new int[]{0, 0};
            global::rambo.battle.entities.Entity[] possibleTargets = ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(this.squadId)) ).getTargets();
            if ( ( ( possibleTargets == null ) || ( possibleTargets.Length <= 0 ) ) ) {
                return null;
            }
            {
                int _g_current = 0;
                global::rambo.battle.entities.Entity[] _g_array = possibleTargets;
                while ((_g_current < _g_array.Length)) {
                    global::rambo.battle.entities.Entity target = _g_array[_g_current];
                    _g_current++;
                    int distX = ( this.posX - target.posX );
                    int distY = ( this.posY - target.posY );
                    // Insertion into a sorted list of at most two: distances 100, 50, 30 give
                    // [100], then [50, 100]. Next, 30 beats 100, shifts 50 right and yields [30,
                    // 50]. Once both slots are full, anything not nearer than the second is
                    // skipped.
                    int distToTarget = ( ( ( distX * distX ) ) + ( ( (( ( distY * distY ) )|0) ) ) );
                    if ((num >= 2)) {
                        if ((distToTarget >= distChoice[( num - 1 )])) {
                            continue;
                        }
                    } else {
                        targetChoice[num] = null;
                        distChoice[num] = 0;
                        num++;
                    }
                    int insertPos = ( num - 1 );
                    while ((( insertPos != 0 ) && ( distToTarget < distChoice[( insertPos - 1 )] ) )) {
                        distChoice[insertPos] = distChoice[( insertPos - 1 )];
                        targetChoice[insertPos] = targetChoice[( insertPos - 1 )];
                        insertPos--;
                    }
                    distChoice[insertPos] = distToTarget;
                    targetChoice[insertPos] = target;
                }
            }
            // The cut-off uses true distances: nearest 900 (30) gives (30 + 16)^2 = 2116, so a
            // second target at 2500 is dropped and num becomes 1. Because the truncated root plus
            // 16 always squares above the nearest distance, the nearest entry is never removed.
            int chooseFrom = ((int) (global::System.Math.Sqrt(((double) (distChoice[0]) ))) + 16);
            int maxChooseFromDist = ( chooseFrom * chooseFrom );
            while ((distChoice[( num - 1 )] > maxChooseFromDist)) {
                num--;
            }
            // Advances the shared seed: multiply, add, mask to a non-negative value and reduce
            // modulo 233280, leaving 0..233279. seed * num / 233280 then gives an index from 0 to
            // num - 1, e.g. seed 120000 with num 2 gives 1. Each draw changes State.instance.seed,
            // so the number and order of draws shape later results.
            global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
            return targetChoice[( global::rambo.battle.State.instance.seed * num ) / 233280];
        }
        
        
        /// <summary>
        /// Searches attackersBVH within aggroRangeSq of the unit's own position. foundExtId and
        /// dist have four slots each, starting at -1 and at the range limit. After the query,
        /// stack[0] is read as the number of usable slots and capped at 4. One of those slots is
        /// picked at random and mapped through State.instance.attackers; a count of zero returns
        /// null.
        /// </summary>
        public virtual global::rambo.battle.entities.Entity selectDefenderTarget() {
            global::rambo.battle.entities.Unit _gthis = this;
            this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.UnitDef) (this._def) ).targetUpdatePeriod );
            int[] stack = new int[]{0};
            int[] range = new int[]{((global::rambo.battle.UnitDef) (this._def) ).aggroRangeSq};
            int[] foundExtId = new int[]{-1, -1, -1, -1};
            int[] dist = new int[]{range[0], range[0], range[0], range[0]};
            {
                int _g = 0;
                while ((_g < 4)) {
                    int i = _g++;
                    foundExtId[i] = -1;
                    dist[i] = range[0];
                }
            }
            global::rambo.battle.State.instance.attackersBVH.query(this.posX, this.posY, range[0], new global::rambo.battle.entities.Unit_selectDefenderTarget_702__Fun(range, stack, dist, foundExtId, _gthis));
            if ((4 < stack[0])) {
                stack[0] = 4;
            }
            if ((stack[0] <= 0)) {
                return null;
            }
            global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
            return global::rambo.battle.State.instance.attackers[foundExtId[( global::rambo.battle.State.instance.seed * stack[0] ) / 233280]];
        }
        
        
        /// <summary>
        /// Clears the old target, then takes newTarget or searches by side. When a target is found,
        /// it is reported with UnitTarget, and a destination is computed unless the unit is
        /// stunned; a stunned unit gets one later from leaveStun.
        /// </summary>
        public virtual void updateTarget(global::rambo.battle.entities.Entity newTarget) {
            this.cancelTarget();
            if ((newTarget != null)) {
                this.target = newTarget;
            } else {
                if ((this.squadId < 0)) {
                    this.target = this.selectDefenderTarget();
                } else {
                    this.target = this.selectAttackerTarget();
                }
                if ((this.target == null)) {
                    // When nothing is found, squad units deactivate. Standalone units go IDLE
                    // within 8 of defenderPos (squared 64; an offset of (5, 6) gives 61);
                    // otherwise they are ordered home with range 8.
                    if ((this.squadId >= 0)) {
                        this.deactivate();
                    } else {
                        int dx = ( this.defenderPos.x - this.posX );
                        int dy = ( this.defenderPos.y - this.posY );
                        if ((( ( dx * dx + (( dy * dy )) )|0) <= 64)) {
                            this.state = global::rambo.battle.entities.UnitState.IDLE;
                            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                                global::rambo.battle.State.instance.eventHandler.UnitStop(this.id, new global::rambo.battle.Vec2f((((double) (this.posX) ) / 8.0), (((double) (this.posY) ) / 8.0)));
                            }
                        } else {
                            // orderTargetPos sets APPROACH and forceTarget, so _refreshTarget does
                            // not interrupt the walk home.
                            this.orderTargetPos(((int) (this.defenderPos.x) ), ((int) (this.defenderPos.y) ), 8);
                        }
                    }
                    return;
                }
            }
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.entities.Entity state = this.target;
                bool _g = (state is global::rambo.battle.entities.Building);
                global::rambo.battle.State.instance.eventHandler.UnitTarget(this.id, this.target.id, _g);
            }
            if ( ( ( this.freezeCount <= 0 ) && ( this.shockCount <= 0 ) ) ) {
                this.updateTargetPos();
            }
        }
        
        
        /// <summary>
        /// Periodic retarget check used by the approach and attack handlers. It skips forced
        /// targets, defs whose targetUpdatePeriod is 0 or less, and calls made before nextScan. It
        /// returns true only after switching to a different target through enterApproach, which
        /// tells the caller to stop this tick.
        /// </summary>
        public virtual bool _refreshTarget() {
            if ( ( ( this.forceTarget || ( ((global::rambo.battle.UnitDef) (this._def) ).targetUpdatePeriod <= 0 ) ) ||(( this.nextScan > global::rambo.battle.State.instance.time ))) ) {
                return false;
            }
            // The scan time advances before the retreating check, so a retreating unit still uses
            // up its scan slot.
            this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.UnitDef) (this._def) ).targetUpdatePeriod );
            if (this.retreating) {
                return false;
            }
            global::rambo.battle.entities.Entity target = this.refreshTarget();
            if ( ( ( target != null ) && ( this.target != target ) ) ) {
                this.enterApproach(target);
                return true;
            }
            return false;
        }
        
        
        /// <summary>
        /// Only squad units with a target look for an alternative. The squared distance to the
        /// current target bounds a defendersBVH query, and the result is whatever the callback left
        /// in best[0], null if nothing. Standalone units and units without a target get null.
        /// </summary>
        public virtual global::rambo.battle.entities.Entity refreshTarget() {
            global::rambo.battle.entities.Unit _gthis = this;
            if ( ( ( this.squadId < 0 ) || ( this.target == null ) ) ) {
                return null;
            }
            int dist = 0;
            int dx = ( this.target.posX - ((global::rambo.battle.entities.Unit) (this) ).posX );
            int dy = ( this.target.posY - ((global::rambo.battle.entities.Unit) (this) ).posY );
            dist = ( ( ( ( dx * dx ) ) + ( ( ( ( dy * dy ) )|0) ) ) );
            int[] maxDist = new int[]{dist};
            global::rambo.battle.entities.Unit[] best = new global::rambo.battle.entities.Unit[]{null};
            global::rambo.battle.State.instance.defendersBVH.query(this.posX, this.posY, maxDist[0], new global::rambo.battle.entities.Unit_refreshTarget_797__Fun(best, maxDist, _gthis));
            return best[0];
        }
        
        
        /// <summary>
        /// Announces the loss with target id -1 only when there was a target and the unit is alive,
        /// so a dying unit sends no such event. forceTarget is always cleared, ending any ordered
        /// target.
        /// </summary>
        public virtual void cancelTarget() {
            if ( ( (( ( this.target != null ) && ( this.health > 0 ) )) && ( global::rambo.battle.State.instance.eventHandler != null ) )) {
                global::rambo.battle.State.instance.eventHandler.UnitTarget(this.id, -1, true);
            }
            this.target = null;
            this.forceTarget = false;
        }
        
        
        /// <summary>
        /// Chooses where to stand to hit the target. A building widens both rangeMin and rangeMax
        /// by its size: rangeMax 40 plus size 16 allows squared distance up to 3136, so an offset
        /// of (30, 40) at 2500 is already in range.
        /// </summary>
        public virtual void updateTargetPos() {
            this.orgTargetX = this.target.posX;
            this.orgTargetY = this.target.posY;
            int posX = ( this.posX - this.target.posX );
            int posY = ( this.posY - this.target.posY );
            int range = ((global::rambo.battle.UnitDef) (this._def) ).rangeMin;
            int rangeMax = ((global::rambo.battle.UnitDef) (this._def) ).rangeMax;
            global::rambo.battle.entities.Entity _g = this.target;
            if (((_g is global::rambo.battle.entities.Building))) {
                global::rambo.battle.entities.Building building = ((global::rambo.battle.entities.Building) (_g) );
                rangeMax += ((global::rambo.battle.entities.Building) (building) ).size;
                range += ((global::rambo.battle.entities.Building) (building) ).size;
            }
            if ( ( ( ( posX * posX ) ) + ( ( (( posY * posY ))) ) ) <= ( rangeMax * rangeMax ) ) {
                // In range, a unit already standing on its claimed destination counts as arrived.
                // Otherwise it keeps its position when occupancy.checkCell accepts it, or takes
                // nearby space found by findSpaceAt, and then claims it through moveTo.
                if ( ( ( this.targetPosOccupied && ( this.targetPosX == this.posX ) ) && ( this.targetPosY == this.posY ) ) ) {
                    this.targetReached();
                } else {
                    global::rambo.battle.Vec2 pos = new global::rambo.battle.Vec2(this.posX, this.posY);
                    if ((!(global::rambo.battle.State.instance.occupancy.checkCell(this.posX, this.posY)))) {
                        pos = global::rambo.battle.State.instance.occupancy.findSpaceAt(this.posX, this.posY, -16, this.posX, this.posY);
                        global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                        // seed * 4 / 233280 is 0..3, so each axis gets an offset of -2..+1; seed
                        // 200000 gives 3 and thus +1. Two draws are made, one per axis.
                        pos.x += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                        global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                        pos.y += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                    }
                    this.moveTo(((int) (pos.x) ), ((int) (pos.y) ));
                }
            } else {
                // Out of range, occupancy is asked for space around the target using rangeMin, and
                // the same two-draw jitter is added.
                global::rambo.battle.Vec2 pos1 = global::rambo.battle.State.instance.occupancy.findSpaceAt(this.posX, this.posY, range, this.target.posX, this.target.posY);
                global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                pos1.x += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                pos1.y += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                this.moveTo(((int) (pos1.x) ), ((int) (pos1.y) ));
            }
        }
        
        
        /// <summary>
        /// Frees the claimed cell, reports a stop at the current position and resets the
        /// destination to it. Clearing targetPosOccupied keeps moveTo and enterStun from releasing
        /// the same cell again.
        /// </summary>
        public virtual void cancelTargetPos() {
            if (this.targetPosOccupied) {
                global::rambo.battle.State.instance.occupancy.releasePoint(this.targetPosX, this.targetPosY, ((global::rambo.battle.UnitDef) (this._def) ).cellSize);
            }
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitStop(this.id, new global::rambo.battle.Vec2f((((double) (this.posX) ) / 8.0), (((double) (this.posY) ) / 8.0)));
            }
            this.targetPosOccupied = false;
            this.targetPosX = this.posX;
            this.targetPosY = this.posY;
        }
        
        
        /// <summary>
        /// Ordering the current target again does nothing. Otherwise the approach starts on the
        /// ordered object, and forceTarget locks it only if it is still the target when
        /// enterApproach returns.
        /// </summary>
        public virtual void orderTargetObj(global::rambo.battle.entities.Entity targetObj) {
            if ((this.target == targetObj)) {
                return;
            }
            this.enterApproach(targetObj);
            if ((targetObj == this.target)) {
                this.forceTarget = true;
            }
        }
        
        
        /// <summary>
        /// Everything in progress is torn down first, in the same order as in deactivate, then
        /// APPROACH and forceTarget are set.
        /// </summary>
        public virtual void orderTargetPos(int x, int y, int range) {
            int dx = ( x - this.posX );
            int dy = ( y - this.posY );
            this.exitState();
            this.cancelTarget();
            this.cancelSubGoal();
            this.cancelTargetPos();
            this.state = global::rambo.battle.entities.UnitState.APPROACH;
            this.forceTarget = true;
            // Already within range counts as done: an offset of (5, 5) with range 8 gives 50 <=
            // 64. With a positive range, a free jittered spot near (x, y) is sought; a range of 0
            // or less goes to exactly (x, y).
            if ((( ( dx * dx + (( dy * dy )) ) <= ( range * range ) ))) {
                this.targetReached();
            } else if ((range > 0)) {
                global::rambo.battle.Vec2 pos = global::rambo.battle.State.instance.occupancy.findSpaceAt(this.posX, this.posY, -range, x, y);
                global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                pos.x += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                global::rambo.battle.State.instance.seed = ((((( ( ( ( global::rambo.battle.State.instance.seed * 9301 ) )|0) ) + 49297 ) )&134217727)) % 233280;
                pos.y += -2 + ( global::rambo.battle.State.instance.seed * 4 ) / 233280;
                this.moveTo(((int) (pos.x) ), ((int) (pos.y) ));
            } else {
                this.moveTo(x, y);
            }
        }
        
        
        /// <summary>
        /// Sends a live unit back to its squad's deployPos. Without a deploy position the unit is
        /// killed outright through changeHealth.
        /// </summary>
        public virtual void orderRetreat() {
            if ((this.health <= 0)) {
                return;
            }
            global::rambo.battle.Squad squad = ((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(this.squadId)) );
            if ((squad.deployPos == null)) {
                this.changeHealth(-(this.health), null);
                return;
            }
            this.retreating = true;
            // An INACTIVE unit that was never deployed takes its position from the current leg at
            // this time and finishes at once. With no target, targetReached then marks it
            // RETREATED. Other units walk exactly to deployPos with range 0 at half speed, and
            // arrival reports unitRetreated.
            if ( ( ( this.state == global::rambo.battle.entities.UnitState.INACTIVE ) && !(this.deployed) ) ) {
                this.posY = ( ( this.subGoalStartY * ( this.subGoalEndAt - global::rambo.battle.State.instance.time ) ) + ( this.subGoalEndY * ( global::rambo.battle.State.instance.time - this.subGoalStartAt ) ) ) / ( this.subGoalEndAt - this.subGoalStartAt );
                this.posX = ( ( this.subGoalStartX * ( this.subGoalEndAt - global::rambo.battle.State.instance.time ) ) + ( this.subGoalEndX * ( global::rambo.battle.State.instance.time - this.subGoalStartAt ) ) ) / ( this.subGoalEndAt - this.subGoalStartAt );
                this.targetReached();
            } else {
                ((global::rambo.battle.entities.Unit) (this) ).orderTargetPos(((int) (squad.deployPos.x) ), ((int) (squad.deployPos.y) ), 0);
            }
        }
        
        
        /// <summary>
        /// Returns at once for an INACTIVE unit. Otherwise it exits the state, drops the target,
        /// the leg and the claimed cell, and sets INACTIVE.
        /// </summary>
        public override void deactivate() {
            if ((this.state == global::rambo.battle.entities.UnitState.INACTIVE)) {
                return;
            }
            this.exitState();
            this.cancelTarget();
            this.cancelSubGoal();
            this.cancelTargetPos();
            this.state = global::rambo.battle.entities.UnitState.INACTIVE;
        }
        
        
        /// <summary>
        /// A null apply counts as true. True adds a shock layer and false removes one. Only the
        /// first layer calls enterShock and only the last removal calls leaveShock: two overlapping
        /// shocks give counts 1, 2, 1, 0 with one enter and one leave.
        /// </summary>
        public virtual void shock(object apply) {
            bool _hx_apply = ( ( apply == null ) || global::haxe.lang.Runtime.toBool(apply) );
            if (_hx_apply) {
                this.shockCount++;
                if ((this.shockCount == 1)) {
                    this.enterShock();
                }
            } else {
                this.shockCount--;
                if ((this.shockCount == 0)) {
                    this.leaveShock();
                }
            }
        }
        
        
        /// <summary>
        /// The counter is already raised when this runs, which enterStun relies on. Movement stops
        /// before UnitShock is reported.
        /// </summary>
        public virtual void enterShock() {
            this.enterStun();
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitShock(this.id, true);
            }
        }
        
        
        /// <summary>
        /// UnitShock is reported before movement resumes, so the event precedes any stop or move
        /// events from leaveStun.
        /// </summary>
        public virtual void leaveShock() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitShock(this.id, false);
            }
            this.leaveStun();
        }
        
        
        /// <summary>
        /// Same layering as shock with its own counter. Freeze and shock share one stun, which
        /// enterStun and leaveStun manage through their sum.
        /// </summary>
        public virtual void freeze(object apply) {
            bool _hx_apply = ( ( apply == null ) || global::haxe.lang.Runtime.toBool(apply) );
            if (_hx_apply) {
                this.freezeCount++;
                if ((this.freezeCount == 1)) {
                    this.enterFreeze();
                }
            } else {
                this.freezeCount--;
                if ((this.freezeCount == 0)) {
                    this.leaveFreeze();
                }
            }
        }
        
        
        public virtual void enterFreeze() {
            this.enterStun();
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitFreeze(this.id, true);
            }
        }
        
        
        public virtual void leaveFreeze() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitFreeze(this.id, false);
            }
            this.leaveStun();
        }
        
        
        /// <summary>
        /// Same layering as shock. Entering and leaving only report UnitHeal; health is not changed
        /// here.
        /// </summary>
        public virtual void heal(object apply) {
            bool _hx_apply = ( ( apply == null ) || global::haxe.lang.Runtime.toBool(apply) );
            if (_hx_apply) {
                this.healCount++;
                if ((this.healCount == 1)) {
                    this.enterHeal();
                }
            } else {
                this.healCount--;
                if ((this.healCount == 0)) {
                    this.leaveHeal();
                }
            }
        }
        
        
        public virtual void enterHeal() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitHeal(this.id, true);
            }
        }
        
        
        public virtual void leaveHeal() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitHeal(this.id, false);
            }
        }
        
        
        /// <summary>
        /// Counters are raised before this runs, so a sum above 1 means another freeze or shock has
        /// already stopped the unit: frozen then shocked gives 2 and returns. On the first stun, an
        /// approaching unit gives up its claimed cell and reports a stop. updateMovement and moveTo
        /// then hold it in place.
        /// </summary>
        public virtual void enterStun() {
            if ((( this.freezeCount + this.shockCount ) > 1)) {
                return;
            }
            if ( ( ( this.state == global::rambo.battle.entities.UnitState.APPROACH ) || ( this.state == global::rambo.battle.entities.UnitState.APPROACH_UNIT ) ) ) {
                if (this.targetPosOccupied) {
                    global::rambo.battle.State.instance.occupancy.releasePoint(this.targetPosX, this.targetPosY, ((global::rambo.battle.UnitDef) (this._def) ).cellSize);
                }
                this.targetPosOccupied = false;
                if ((global::rambo.battle.State.instance.eventHandler != null)) {
                    global::rambo.battle.State.instance.eventHandler.UnitStop(this.id, new global::rambo.battle.Vec2f((((double) (this.posX) ) / 8.0), (((double) (this.posY) ) / 8.0)));
                }
            }
        }
        
        
        /// <summary>
        /// Counters are lowered first, so any freeze or shock still active keeps the stun. When the
        /// last one ends, an approaching unit recomputes a spot near its target, or repeats moveTo
        /// to its stored destination. Either way it claims a cell again and plans a new leg from
        /// where it stopped.
        /// </summary>
        public virtual void leaveStun() {
            if ((( this.freezeCount + this.shockCount ) > 0)) {
                return;
            }
            if ( ( ( this.state == global::rambo.battle.entities.UnitState.APPROACH ) || ( this.state == global::rambo.battle.entities.UnitState.APPROACH_UNIT ) ) ) {
                if ((this.target != null)) {
                    this.updateTargetPos();
                } else {
                    this.moveTo(this.targetPosX, this.targetPosY);
                }
            }
        }
        
        
        /// <summary>
        /// Layered like shock. Smoke does not stop movement; the attack handlers read smokeCount on
        /// the attacker and on a unit target to switch into the waiting states.
        /// </summary>
        public virtual void smoke(object apply) {
            bool _hx_apply = ( ( apply == null ) || global::haxe.lang.Runtime.toBool(apply) );
            if (_hx_apply) {
                this.smokeCount++;
                if ((this.smokeCount == 1)) {
                    this.enterSmoke();
                }
            } else {
                this.smokeCount--;
                if ((this.smokeCount == 0)) {
                    this.leaveSmoke();
                }
            }
        }
        
        
        public virtual void enterSmoke() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitSmoke(this.id, true);
            }
        }
        
        
        public virtual void leaveSmoke() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitSmoke(this.id, false);
            }
        }
        
        
        /// <summary>
        /// Layered like shock; only the first and last layer change speed, so stacked enrages do
        /// not compound.
        /// </summary>
        public virtual void enrage(object apply) {
            bool _hx_apply = ( ( apply == null ) || global::haxe.lang.Runtime.toBool(apply) );
            if (_hx_apply) {
                this.enrageCount++;
                if ((this.enrageCount == 1)) {
                    this.enterEnrage();
                }
            } else {
                this.enrageCount--;
                if ((this.enrageCount == 0)) {
                    this.leaveEnrage();
                }
            }
        }
        
        
        /// <summary>
        /// Reads the "enrage" ActionDef bonuses into the speedups: a shotSpeedup bonus of 50 gives
        /// 150 percent. A pending shot is brought forward by the same ratio, so 600 remaining
        /// becomes 600 * 100 / 150 = 400. UnitSpeedup receives the rate as a factor such as 1.5.
        /// </summary>
        public virtual void enterEnrage() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitEnrage(this.id, true);
            }
            var _this = global::rambo.battle.State.instance.defs.actions;
            global::rambo.battle.ActionDef actionDef = ((global::rambo.battle.ActionDef) (_this.@get("enrage")) );
            this.shotSpeedup = ( 100 + actionDef.shotSpeedup );
            this.moveSpeedup = ( 100 + actionDef.moveSpeedup );
            if ((this.nextShot > global::rambo.battle.State.instance.time)) {
                this.nextShot = ( global::rambo.battle.State.instance.time + ( ( this.nextShot - global::rambo.battle.State.instance.time ) * 100 ) / this.shotSpeedup );
            }
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitSpeedup(this.id, (((double) (this.shotSpeedup) ) / 100.0));
            }
            // An approaching unit re-issues its move to the same destination, so the current leg
            // is re-timed with the new moveSpeedup.
            if ( ( ( this.state == global::rambo.battle.entities.UnitState.APPROACH ) || ( this.state == global::rambo.battle.entities.UnitState.APPROACH_UNIT ) ) ) {
                this.moveTo(this.targetPosX, this.targetPosY);
            }
        }
        
        
        /// <summary>
        /// Rescales a pending shot with shotSpeedup while it still holds the enraged value, then
        /// sets both speedups to 100, reports a factor of 1.0 and re-times an approaching unit's
        /// leg.
        /// </summary>
        public virtual void leaveEnrage() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitEnrage(this.id, false);
            }
            if ((this.nextShot > global::rambo.battle.State.instance.time)) {
                this.nextShot = ( global::rambo.battle.State.instance.time + ( ( this.nextShot - global::rambo.battle.State.instance.time ) * 100 ) / this.shotSpeedup );
            }
            var _this = global::rambo.battle.State.instance.defs.actions;
            _this.@get("enrage");
            this.shotSpeedup = 100;
            this.moveSpeedup = 100;
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitSpeedup(this.id, (((double) (this.shotSpeedup) ) / 100.0));
            }
            if ( ( ( this.state == global::rambo.battle.entities.UnitState.APPROACH ) || ( this.state == global::rambo.battle.entities.UnitState.APPROACH_UNIT ) ) ) {
                this.moveTo(this.targetPosX, this.targetPosY);
            }
        }
        
        
        /// <summary>
        /// Tracks acid per source id. On apply, entry is reported when no acid is active, then a
        /// known source's count rises or a new source is recorded with count 1 and its val added.
        /// On removal the count falls; at zero the source is dropped and val subtracted. Source 7
        /// with val 5 applied twice gives acidDot 5 and count 2. Two removals give count 1, then
        /// drop it, leaving acidDot 0 and calling leaveAcid. Removal expects the same val used when
        /// the source was added.
        /// </summary>
        public virtual void acid(bool apply, int id, int val) {
            if (apply) {
                if ((this.acidDot == 0)) {
                    this.enterAcid();
                }
                if (this.acidDotMap.exists(id)) {
                    int value = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(this.acidDotMap.@get(id), 1))) );
                    this.acidDotMap.@set(id, value);
                } else {
                    this.acidDotMap.@set(id, 1);
                    this.acidDot += val;
                }
            } else if (this.acidDotMap.exists(id)) {
                var value = ((int) (global::haxe.lang.Runtime.toInt(this.acidDotMap.@get(id))) - 1);
                this.acidDotMap.@set(id, value);
                if ((value <= 0)) {
                    this.acidDotMap.@remove(id);
                    this.acidDot -= val;
                    // A total at or below zero ends the effect and clamps acidDot to 0, so update
                    // stops applying damage.
                    if ((this.acidDot <= 0)) {
                        this.leaveAcid();
                        this.acidDot = 0;
                    }
                }
            }
        }
        
        
        public virtual void enterAcid() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitAcid(this.id, true);
            }
        }
        
        
        public virtual void leaveAcid() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitAcid(this.id, false);
            }
        }
        
        
        /// <summary>
        /// Like acid, but burnCount counts every application across all sources for the enter and
        /// leave hooks, while burnDotMap and burnDot merge repeats per source. A null id maps to -1
        /// and a null val to 0.
        /// </summary>
        public virtual void burn(bool apply, object id, object val) {
            int _hx_val = ( (val == null) ? 0 : ((int) (global::haxe.lang.Runtime.toInt(val)) ) );
            int _hx_id = ( (id == null) ? - 1 : ((int) (global::haxe.lang.Runtime.toInt(id)) ) );
            if (apply) {
                this.burnCount++;
                if ((this.burnCount == 1)) {
                    this.enterBurn();
                }
                if (this.burnDotMap.exists(_hx_id)) {
                    int value = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(this.burnDotMap.@get(_hx_id), 1))) );
                    this.burnDotMap.@set(_hx_id, value);
                } else {
                    this.burnDotMap.@set(_hx_id, 1);
                    this.burnDot += _hx_val;
                }
            } else {
                // Removal always lowers burnCount, even for an id absent from the map, whose
                // burnDot entry is then left alone.
                this.burnCount--;
                if ((this.burnCount == 0)) {
                    this.leaveBurn();
                }
                if (this.burnDotMap.exists(_hx_id)) {
                    var value = ((int) (global::haxe.lang.Runtime.toInt(this.burnDotMap.@get(_hx_id))) - 1);
                    this.burnDotMap.@set(_hx_id, value);
                    if ((value <= 0)) {
                        this.burnDotMap.@remove(_hx_id);
                        this.burnDot -= _hx_val;
                        if ((this.burnDot <= 0)) {
                            this.burnDot = 0;
                        }
                    }
                }
            }
        }
        
        
        public virtual void enterBurn() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitBurn(this.id, true);
            }
        }
        
        
        public virtual void leaveBurn() {
            if ((global::rambo.battle.State.instance.eventHandler != null)) {
                global::rambo.battle.State.instance.eventHandler.UnitBurn(this.id, false);
            }
        }
        
        
        /// <summary>
        /// Reflective setter for numeric fields, selected by the name's hash. The int cast
        /// truncates toward zero, so 2.9 stores 2. The passed value is returned unchanged, and
        /// unknown hashes go to the base class.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 529547642:
                    {
                        this.burnDot = ((int) (value) );
                        return value;
                    }
                    
                    case 1104781824:
                    {
                        this.burnCount = ((int) (value) );
                        return value;
                    }
                    
                    case 240578892:
                    {
                        this.acidDot = ((int) (value) );
                        return value;
                    }
                    
                    case 236765305:
                    {
                        this.enrageCount = ((int) (value) );
                        return value;
                    }
                    
                    case 540136160:
                    {
                        this.smokeCount = ((int) (value) );
                        return value;
                    }
                    
                    case 280451719:
                    {
                        this.healCount = ((int) (value) );
                        return value;
                    }
                    
                    case 1422151416:
                    {
                        this.freezeCount = ((int) (value) );
                        return value;
                    }
                    
                    case 452147725:
                    {
                        this.shockCount = ((int) (value) );
                        return value;
                    }
                    
                    case 684704356:
                    {
                        this.orgTargetY = ((int) (value) );
                        return value;
                    }
                    
                    case 684704355:
                    {
                        this.orgTargetX = ((int) (value) );
                        return value;
                    }
                    
                    case 2015077392:
                    {
                        this.nextScan = ((int) (value) );
                        return value;
                    }
                    
                    case 1810603172:
                    {
                        this.nextIdleTick = ((int) (value) );
                        return value;
                    }
                    
                    case 1371720416:
                    {
                        this.shotsLeft = ((int) (value) );
                        return value;
                    }
                    
                    case 2015329165:
                    {
                        this.nextShot = ((int) (value) );
                        return value;
                    }
                    
                    case 285047921:
                    {
                        this.subGoalEndY = ((int) (value) );
                        return value;
                    }
                    
                    case 285047920:
                    {
                        this.subGoalEndX = ((int) (value) );
                        return value;
                    }
                    
                    case 1288655355:
                    {
                        this.subGoalEndAt = ((int) (value) );
                        return value;
                    }
                    
                    case 1948810442:
                    {
                        this.subGoalStartY = ((int) (value) );
                        return value;
                    }
                    
                    case 1948810441:
                    {
                        this.subGoalStartX = ((int) (value) );
                        return value;
                    }
                    
                    case 793026434:
                    {
                        this.subGoalStartAt = ((int) (value) );
                        return value;
                    }
                    
                    case 613228598:
                    {
                        this.targetPosY = ((int) (value) );
                        return value;
                    }
                    
                    case 613228597:
                    {
                        this.targetPosX = ((int) (value) );
                        return value;
                    }
                    
                    case 296252360:
                    {
                        this.shotSpeedup = ((int) (value) );
                        return value;
                    }
                    
                    case 958424721:
                    {
                        this.moveSpeedup = ((int) (value) );
                        return value;
                    }
                    
                    case 635889936:
                    {
                        this.deathExplosionDamage = ((int) (value) );
                        return value;
                    }
                    
                    case 4783164:
                    {
                        this.deathExplosionRange = ((int) (value) );
                        return value;
                    }
                    
                    case 2097555612:
                    {
                        this.health = ((int) (value) );
                        return value;
                    }
                    
                    case 1919096196:
                    {
                        this.level = ((int) (value) );
                        return value;
                    }
                    
                    case 2059653429:
                    {
                        this.squadId = ((int) (value) );
                        return value;
                    }
                    
                    default:
                    {
                        return base.__hx_setField_f(field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Reflective setter for any field, selected by the name's hash. Ints and bools are
        /// converted through haxe.lang.Runtime. Reference fields are cast directly, which throws
        /// InvalidCastException on a wrong type. Unknown hashes go to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1110255938:
                    {
                        this.burnDotMap = ((global::haxe.ds.IntMap) (value) );
                        return value;
                    }
                    
                    case 529547642:
                    {
                        this.burnDot = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1104781824:
                    {
                        this.burnCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 172796080:
                    {
                        this.acidDotMap = ((global::haxe.ds.IntMap) (value) );
                        return value;
                    }
                    
                    case 240578892:
                    {
                        this.acidDot = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 236765305:
                    {
                        this.enrageCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 540136160:
                    {
                        this.smokeCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 280451719:
                    {
                        this.healCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1422151416:
                    {
                        this.freezeCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 452147725:
                    {
                        this.shockCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 684704356:
                    {
                        this.orgTargetY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 684704355:
                    {
                        this.orgTargetX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 2015077392:
                    {
                        this.nextScan = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1810603172:
                    {
                        this.nextIdleTick = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 10901062:
                    {
                        this.deployed = global::haxe.lang.Runtime.toBool(value);
                        return value;
                    }
                    
                    case 508766257:
                    {
                        this.defenderPos = ((global::rambo.battle.Vec2) (value) );
                        return value;
                    }
                    
                    case 1387850235:
                    {
                        this.retreating = global::haxe.lang.Runtime.toBool(value);
                        return value;
                    }
                    
                    case 1371720416:
                    {
                        this.shotsLeft = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 2015329165:
                    {
                        this.nextShot = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 285047921:
                    {
                        this.subGoalEndY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 285047920:
                    {
                        this.subGoalEndX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1288655355:
                    {
                        this.subGoalEndAt = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1948810442:
                    {
                        this.subGoalStartY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 1948810441:
                    {
                        this.subGoalStartX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 793026434:
                    {
                        this.subGoalStartAt = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 984029956:
                    {
                        this.subGoalObj = ((global::rambo.battle.entities.MapObject) (value) );
                        return value;
                    }
                    
                    case 613228598:
                    {
                        this.targetPosY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 613228597:
                    {
                        this.targetPosX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 744352833:
                    {
                        this.targetPosOccupied = global::haxe.lang.Runtime.toBool(value);
                        return value;
                    }
                    
                    case 1784994716:
                    {
                        this.forceTarget = global::haxe.lang.Runtime.toBool(value);
                        return value;
                    }
                    
                    case 316935101:
                    {
                        this.targetFlare = ((global::rambo.battle.Flare) (value) );
                        return value;
                    }
                    
                    case 116192081:
                    {
                        this.target = ((global::rambo.battle.entities.Entity) (value) );
                        return value;
                    }
                    
                    case 67859999:
                    {
                        this.stats = ((global::rambo.battle.UnitStats) (value) );
                        return value;
                    }
                    
                    case 296252360:
                    {
                        this.shotSpeedup = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 958424721:
                    {
                        this.moveSpeedup = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 635889936:
                    {
                        this.deathExplosionDamage = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 4783164:
                    {
                        this.deathExplosionRange = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 2097555612:
                    {
                        this.health = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 67859985:
                    {
                        this.state = ((global::rambo.battle.entities.UnitState) (value) );
                        return value;
                    }
                    
                    case 1919096196:
                    {
                        this.level = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    case 2059653429:
                    {
                        this.squadId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                        return value;
                    }
                    
                    default:
                    {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Reflective read by hash. A method name yields a new Closure bound to this instance on
        /// every call. A field name yields its current value, boxed for value types. Unknown hashes
        /// go to the base class with the flags passed through.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1374665958:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveBurn", 1374665958)) );
                    }
                    
                    case 1448614279:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterBurn", 1448614279)) );
                    }
                    
                    case 1092621391:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "burn", 1092621391)) );
                    }
                    
                    case 1110255938:
                    {
                        return this.burnDotMap;
                    }
                    
                    case 529547642:
                    {
                        return this.burnDot;
                    }
                    
                    case 1104781824:
                    {
                        return this.burnCount;
                    }
                    
                    case 1362679252:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveAcid", 1362679252)) );
                    }
                    
                    case 1436627573:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterAcid", 1436627573)) );
                    }
                    
                    case 1080634685:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "acid", 1080634685)) );
                    }
                    
                    case 172796080:
                    {
                        return this.acidDotMap;
                    }
                    
                    case 240578892:
                    {
                        return this.acidDot;
                    }
                    
                    case 641713357:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveEnrage", 641713357)) );
                    }
                    
                    case 1525762990:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterEnrage", 1525762990)) );
                    }
                    
                    case 63146102:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enrage", 63146102)) );
                    }
                    
                    case 236765305:
                    {
                        return this.enrageCount;
                    }
                    
                    case 609839864:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveSmoke", 609839864)) );
                    }
                    
                    case 2067929911:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterSmoke", 2067929911)) );
                    }
                    
                    case 2138410863:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "smoke", 2138410863)) );
                    }
                    
                    case 540136160:
                    {
                        return this.smokeCount;
                    }
                    
                    case 1563139537:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveStun", 1563139537)) );
                    }
                    
                    case 1637087858:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterStun", 1637087858)) );
                    }
                    
                    case 1440403903:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveHeal", 1440403903)) );
                    }
                    
                    case 1514352224:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterHeal", 1514352224)) );
                    }
                    
                    case 1158359336:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "heal", 1158359336)) );
                    }
                    
                    case 280451719:
                    {
                        return this.healCount;
                    }
                    
                    case 1369491118:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveFreeze", 1369491118)) );
                    }
                    
                    case 106057103:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterFreeze", 106057103)) );
                    }
                    
                    case 790923863:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "freeze", 790923863)) );
                    }
                    
                    case 1422151416:
                    {
                        return this.freezeCount;
                    }
                    
                    case 554390251:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "leaveShock", 554390251)) );
                    }
                    
                    case 2012480298:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterShock", 2012480298)) );
                    }
                    
                    case 2082961250:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "shock", 2082961250)) );
                    }
                    
                    case 452147725:
                    {
                        return this.shockCount;
                    }
                    
                    case 1006722100:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "deactivate", 1006722100)) );
                    }
                    
                    case 2112253529:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "orderRetreat", 2112253529)) );
                    }
                    
                    case 731297877:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "orderTargetPos", 731297877)) );
                    }
                    
                    case 731245240:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "orderTargetObj", 731245240)) );
                    }
                    
                    case 1223343593:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "cancelTargetPos", 1223343593)) );
                    }
                    
                    case 952048506:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateTargetPos", 952048506)) );
                    }
                    
                    case 684704356:
                    {
                        return this.orgTargetY;
                    }
                    
                    case 684704355:
                    {
                        return this.orgTargetX;
                    }
                    
                    case 1277144171:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "cancelTarget", 1277144171)) );
                    }
                    
                    case 86480780:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "refreshTarget", 86480780)) );
                    }
                    
                    case 1132038093:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_refreshTarget", 1132038093)) );
                    }
                    
                    case 2015077392:
                    {
                        return this.nextScan;
                    }
                    
                    case 112237114:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateTarget", 112237114)) );
                    }
                    
                    case 262363376:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "selectDefenderTarget", 262363376)) );
                    }
                    
                    case 1950860162:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "selectAttackerTarget", 1950860162)) );
                    }
                    
                    case 1400943935:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "makeShotAtUnit", 1400943935)) );
                    }
                    
                    case 1123076616:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "makeShot", 1123076616)) );
                    }
                    
                    case 546935174:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "exitAttack", 546935174)) );
                    }
                    
                    case 1371293141:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateAttackUnit", 1371293141)) );
                    }
                    
                    case 1607705265:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateAttack", 1607705265)) );
                    }
                    
                    case 1676139242:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateAttackUnitWait", 1676139242)) );
                    }
                    
                    case 1392825798:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateAttackWait", 1392825798)) );
                    }
                    
                    case 926793472:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterAttack", 926793472)) );
                    }
                    
                    case 285172661:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateApproachUnit", 285172661)) );
                    }
                    
                    case 1207586961:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateApproach", 1207586961)) );
                    }
                    
                    case 1667194528:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enterApproach", 1667194528)) );
                    }
                    
                    case 2120782269:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateIdle", 2120782269)) );
                    }
                    
                    case 1810603172:
                    {
                        return this.nextIdleTick;
                    }
                    
                    case 963029825:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "targetReached", 963029825)) );
                    }
                    
                    case 265314835:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "exitState", 265314835)) );
                    }
                    
                    case 117802505:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "update", 117802505)) );
                    }
                    
                    case 1503419481:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "cancelSubGoal", 1503419481)) );
                    }
                    
                    case 1909964039:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "moveToSubgoal", 1909964039)) );
                    }
                    
                    case 1574667178:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateSubGoal", 1574667178)) );
                    }
                    
                    case 2086768671:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "subGoalReached", 2086768671)) );
                    }
                    
                    case 895580248:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateMovement", 895580248)) );
                    }
                    
                    case 1286394604:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "moveTo", 1286394604)) );
                    }
                    
                    case 660847585:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "explode", 660847585)) );
                    }
                    
                    case 1681121836:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "changeHealth", 1681121836)) );
                    }
                    
                    case 10893050:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "deployAt", 10893050)) );
                    }
                    
                    case 10901062:
                    {
                        return this.deployed;
                    }
                    
                    case 508766257:
                    {
                        return this.defenderPos;
                    }
                    
                    case 1462938046:
                    {
                        return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRelativeHealth", 1462938046)) );
                    }
                    
                    case 1387850235:
                    {
                        return this.retreating;
                    }
                    
                    case 1371720416:
                    {
                        return this.shotsLeft;
                    }
                    
                    case 2015329165:
                    {
                        return this.nextShot;
                    }
                    
                    case 285047921:
                    {
                        return this.subGoalEndY;
                    }
                    
                    case 285047920:
                    {
                        return this.subGoalEndX;
                    }
                    
                    case 1288655355:
                    {
                        return this.subGoalEndAt;
                    }
                    
                    case 1948810442:
                    {
                        return this.subGoalStartY;
                    }
                    
                    case 1948810441:
                    {
                        return this.subGoalStartX;
                    }
                    
                    case 793026434:
                    {
                        return this.subGoalStartAt;
                    }
                    
                    case 984029956:
                    {
                        return this.subGoalObj;
                    }
                    
                    case 613228598:
                    {
                        return this.targetPosY;
                    }
                    
                    case 613228597:
                    {
                        return this.targetPosX;
                    }
                    
                    case 744352833:
                    {
                        return this.targetPosOccupied;
                    }
                    
                    case 1784994716:
                    {
                        return this.forceTarget;
                    }
                    
                    case 316935101:
                    {
                        return this.targetFlare;
                    }
                    
                    case 116192081:
                    {
                        return this.target;
                    }
                    
                    case 67859999:
                    {
                        return this.stats;
                    }
                    
                    case 296252360:
                    {
                        return this.shotSpeedup;
                    }
                    
                    case 958424721:
                    {
                        return this.moveSpeedup;
                    }
                    
                    case 635889936:
                    {
                        return this.deathExplosionDamage;
                    }
                    
                    case 4783164:
                    {
                        return this.deathExplosionRange;
                    }
                    
                    case 2097555612:
                    {
                        return this.health;
                    }
                    
                    case 67859985:
                    {
                        return this.state;
                    }
                    
                    case 1919096196:
                    {
                        return this.level;
                    }
                    
                    case 2059653429:
                    {
                        return this.squadId;
                    }
                    
                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Numeric read by hash for the int fields, widened to double; other names go to the base
        /// class.
        /// </summary>
        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 529547642:
                    {
                        return this.burnDot;
                    }
                    
                    case 1104781824:
                    {
                        return this.burnCount;
                    }
                    
                    case 240578892:
                    {
                        return this.acidDot;
                    }
                    
                    case 236765305:
                    {
                        return this.enrageCount;
                    }
                    
                    case 540136160:
                    {
                        return this.smokeCount;
                    }
                    
                    case 280451719:
                    {
                        return this.healCount;
                    }
                    
                    case 1422151416:
                    {
                        return this.freezeCount;
                    }
                    
                    case 452147725:
                    {
                        return this.shockCount;
                    }
                    
                    case 684704356:
                    {
                        return this.orgTargetY;
                    }
                    
                    case 684704355:
                    {
                        return this.orgTargetX;
                    }
                    
                    case 2015077392:
                    {
                        return this.nextScan;
                    }
                    
                    case 1810603172:
                    {
                        return this.nextIdleTick;
                    }
                    
                    case 1371720416:
                    {
                        return this.shotsLeft;
                    }
                    
                    case 2015329165:
                    {
                        return this.nextShot;
                    }
                    
                    case 285047921:
                    {
                        return this.subGoalEndY;
                    }
                    
                    case 285047920:
                    {
                        return this.subGoalEndX;
                    }
                    
                    case 1288655355:
                    {
                        return this.subGoalEndAt;
                    }
                    
                    case 1948810442:
                    {
                        return this.subGoalStartY;
                    }
                    
                    case 1948810441:
                    {
                        return this.subGoalStartX;
                    }
                    
                    case 793026434:
                    {
                        return this.subGoalStartAt;
                    }
                    
                    case 613228598:
                    {
                        return this.targetPosY;
                    }
                    
                    case 613228597:
                    {
                        return this.targetPosX;
                    }
                    
                    case 296252360:
                    {
                        return ((double) (this.shotSpeedup) );
                    }
                    
                    case 958424721:
                    {
                        return ((double) (this.moveSpeedup) );
                    }
                    
                    case 635889936:
                    {
                        return ((double) (this.deathExplosionDamage) );
                    }
                    
                    case 4783164:
                    {
                        return ((double) (this.deathExplosionRange) );
                    }
                    
                    case 2097555612:
                    {
                        return ((double) (this.health) );
                    }
                    
                    case 1919096196:
                    {
                        return ((double) (this.level) );
                    }
                    
                    case 2059653429:
                    {
                        return ((double) (this.squadId) );
                    }
                    
                    default:
                    {
                        return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Calls a method by hash, with arguments taken from dynargs in order and converted through
        /// haxe.lang.Runtime. Methods with results return them directly; void methods break out of
        /// the switch and end with null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
            unchecked {
                switch (hash) {
                    // update and deactivate override base methods and are routed through
                    // Runtime.slowCallField instead of a direct call.
                    case 117802505:
                    case 1006722100:
                    {
                        return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
                    }
                    
                    case 1374665958:
                    {
                        this.leaveBurn();
                        break;
                    }
                    
                    case 1448614279:
                    {
                        this.enterBurn();
                        break;
                    }
                    
                    case 1092621391:
                    {
                        this.burn(global::haxe.lang.Runtime.toBool(dynargs.__get(0)), dynargs.__get(1), dynargs.__get(2));
                        break;
                    }
                    
                    case 1362679252:
                    {
                        this.leaveAcid();
                        break;
                    }
                    
                    case 1436627573:
                    {
                        this.enterAcid();
                        break;
                    }
                    
                    case 1080634685:
                    {
                        this.acid(global::haxe.lang.Runtime.toBool(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
                        break;
                    }
                    
                    case 641713357:
                    {
                        this.leaveEnrage();
                        break;
                    }
                    
                    case 1525762990:
                    {
                        this.enterEnrage();
                        break;
                    }
                    
                    case 63146102:
                    {
                        this.enrage(dynargs.__get(0));
                        break;
                    }
                    
                    case 609839864:
                    {
                        this.leaveSmoke();
                        break;
                    }
                    
                    case 2067929911:
                    {
                        this.enterSmoke();
                        break;
                    }
                    
                    case 2138410863:
                    {
                        this.smoke(dynargs.__get(0));
                        break;
                    }
                    
                    case 1563139537:
                    {
                        this.leaveStun();
                        break;
                    }
                    
                    case 1637087858:
                    {
                        this.enterStun();
                        break;
                    }
                    
                    case 1440403903:
                    {
                        this.leaveHeal();
                        break;
                    }
                    
                    case 1514352224:
                    {
                        this.enterHeal();
                        break;
                    }
                    
                    case 1158359336:
                    {
                        this.heal(dynargs.__get(0));
                        break;
                    }
                    
                    case 1369491118:
                    {
                        this.leaveFreeze();
                        break;
                    }
                    
                    case 106057103:
                    {
                        this.enterFreeze();
                        break;
                    }
                    
                    case 790923863:
                    {
                        this.freeze(dynargs.__get(0));
                        break;
                    }
                    
                    case 554390251:
                    {
                        this.leaveShock();
                        break;
                    }
                    
                    case 2012480298:
                    {
                        this.enterShock();
                        break;
                    }
                    
                    case 2082961250:
                    {
                        this.shock(dynargs.__get(0));
                        break;
                    }
                    
                    case 2112253529:
                    {
                        this.orderRetreat();
                        break;
                    }
                    
                    case 731297877:
                    {
                        this.orderTargetPos(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
                        break;
                    }
                    
                    case 731245240:
                    {
                        this.orderTargetObj(((global::rambo.battle.entities.Entity) (dynargs.__get(0)) ));
                        break;
                    }
                    
                    case 1223343593:
                    {
                        this.cancelTargetPos();
                        break;
                    }
                    
                    case 952048506:
                    {
                        this.updateTargetPos();
                        break;
                    }
                    
                    case 1277144171:
                    {
                        this.cancelTarget();
                        break;
                    }
                    
                    case 86480780:
                    {
                        return ((object) (this.refreshTarget()) );
                    }
                    
                    case 1132038093:
                    {
                        return ((bool) (this._refreshTarget()) );
                    }
                    
                    case 112237114:
                    {
                        this.updateTarget(((global::rambo.battle.entities.Entity) (dynargs.__get(0)) ));
                        break;
                    }
                    
                    case 262363376:
                    {
                        return ((global::rambo.battle.entities.Entity) (this.selectDefenderTarget()) );
                    }
                    
                    case 1950860162:
                    {
                        return ((global::rambo.battle.entities.Entity) (this.selectAttackerTarget()) );
                    }
                    
                    case 1400943935:
                    {
                        this.makeShotAtUnit();
                        break;
                    }
                    
                    case 1123076616:
                    {
                        this.makeShot();
                        break;
                    }
                    
                    case 546935174:
                    {
                        this.exitAttack();
                        break;
                    }
                    
                    case 1371293141:
                    {
                        this.updateAttackUnit();
                        break;
                    }
                    
                    case 1607705265:
                    {
                        this.updateAttack();
                        break;
                    }
                    
                    case 1676139242:
                    {
                        this.updateAttackUnitWait();
                        break;
                    }
                    
                    case 1392825798:
                    {
                        this.updateAttackWait();
                        break;
                    }
                    
                    case 926793472:
                    {
                        this.enterAttack();
                        break;
                    }
                    
                    case 285172661:
                    {
                        this.updateApproachUnit();
                        break;
                    }
                    
                    case 1207586961:
                    {
                        this.updateApproach();
                        break;
                    }
                    
                    case 1667194528:
                    {
                        this.enterApproach(((global::rambo.battle.entities.Entity) (dynargs.__get(0)) ));
                        break;
                    }
                    
                    case 2120782269:
                    {
                        this.updateIdle();
                        break;
                    }
                    
                    case 963029825:
                    {
                        this.targetReached();
                        break;
                    }
                    
                    case 265314835:
                    {
                        this.exitState();
                        break;
                    }
                    
                    case 1503419481:
                    {
                        this.cancelSubGoal();
                        break;
                    }
                    
                    case 1909964039:
                    {
                        this.moveToSubgoal(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ), ((global::rambo.battle.entities.MapObject) (dynargs.__get(3)) ));
                        break;
                    }
                    
                    case 1574667178:
                    {
                        this.updateSubGoal();
                        break;
                    }
                    
                    case 2086768671:
                    {
                        this.subGoalReached();
                        break;
                    }
                    
                    case 895580248:
                    {
                        this.updateMovement();
                        break;
                    }
                    
                    case 1286394604:
                    {
                        this.moveTo(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
                        break;
                    }
                    
                    case 660847585:
                    {
                        this.explode();
                        break;
                    }
                    
                    case 1681121836:
                    {
                        this.changeHealth(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), dynargs.__get(1));
                        break;
                    }
                    
                    case 10893050:
                    {
                        this.deployAt(((global::rambo.battle.Vec2) (dynargs.__get(0)) ));
                        break;
                    }
                    
                    case 1462938046:
                    {
                        return ((double) (this.getRelativeHealth()) );
                    }
                    
                    default:
                    {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                    
                }
                
            }
            // Reached only after a void method ran, so reflective callers receive null.
            return default(object);
        }
        
        
        /// <summary>
        /// Appends this class's names to baseArr first, then lets the base class append its own.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            baseArr.push("burnDotMap");
            baseArr.push("burnDot");
            baseArr.push("burnCount");
            baseArr.push("acidDotMap");
            baseArr.push("acidDot");
            baseArr.push("enrageCount");
            baseArr.push("inSmoke");
            baseArr.push("smokeCount");
            baseArr.push("inStun");
            baseArr.push("healCount");
            baseArr.push("freezeCount");
            baseArr.push("shockCount");
            baseArr.push("orgTargetY");
            baseArr.push("orgTargetX");
            baseArr.push("nextScan");
            baseArr.push("nextIdleTick");
            baseArr.push("deployed");
            baseArr.push("defenderPos");
            baseArr.push("defender");
            baseArr.push("retreating");
            baseArr.push("shotsLeft");
            baseArr.push("nextShot");
            baseArr.push("subGoalEndY");
            baseArr.push("subGoalEndX");
            baseArr.push("subGoalEndAt");
            baseArr.push("subGoalStartY");
            baseArr.push("subGoalStartX");
            baseArr.push("subGoalStartAt");
            baseArr.push("subGoalObj");
            baseArr.push("targetPosY");
            baseArr.push("targetPosX");
            baseArr.push("targetPosOccupied");
            baseArr.push("forceTarget");
            baseArr.push("targetFlare");
            baseArr.push("target");
            baseArr.push("def");
            baseArr.push("stats");
            baseArr.push("shotSpeedup");
            baseArr.push("moveSpeedup");
            baseArr.push("deathExplosionDamage");
            baseArr.push("deathExplosionRange");
            baseArr.push("health");
            baseArr.push("state");
            baseArr.push("level");
            baseArr.push("squadId");
            base.__hx_getFields(baseArr);
        }
        
    }
}
