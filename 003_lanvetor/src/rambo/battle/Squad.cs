/*
 * Keeps the bookkeeping for one squad of units and turns a deploy request into timed unit drops.
 * The constructor checks the squad's defs against the shared State.instance and sets its counts.
 * deploy picks a point on a map deploy contour away from squads already placed, charges energy and
 * queues a timer whose callback drops the units; drop instead queues a timed drop at a given
 * point. Every delayed step goes through State's timeout array, which grows by doubling and is
 * searched by id in cancelDeploy. unitDestroyed, unitRetreated and cancelDeploy all feed
 * checkDone, which marks the squad done and removes it once dead plus retreated units reach the
 * deployed count. getTargets picks a leader unit and caches up to four nearby targets per tick.
 */
using System;
using haxe.lang;

namespace rambo.battle {
    /// <summary>
    /// Fields are public, and the timer callbacks are handed this instance as self, so squad state
    /// changes both here and inside those callbacks when their timers fire.
    /// </summary>
    public class Squad : haxe.lang.HxObject {

        /// <summary>
        /// Null when the squad has no hero; a hero only counts when its health is above zero, both
        /// in the constructor's total and in deploy's drop split.
        /// </summary>
        public HeroState hero;
        public bool heroTaken;
        public UnitDef unitsDef;
        public int unitsCount;
        /// <summary>
        /// unitsCount is the regular units from the state; totalCount adds one for a living hero,
        /// and the deploy callback compares deployedDone against it to release the flare.
        /// </summary>
        public int totalCount;
        public int unitsLevel;
        public int extId;
        public int id;
        /// <summary>
        /// Border point chosen by deploy; later deploys read it from every deployed squad to keep
        /// their own point clear of it.
        /// </summary>
        public Vec2 deployPos;
        /// <summary>
        /// Where units start: equal to deployPos, or pulled back behind it for self-deployed unit
        /// types.
        /// </summary>
        public Vec2 startPos;
        /// <summary>
        /// The contour edge turned a quarter turn, not normalised; code that uses it as a direction
        /// divides by its length itself.
        /// </summary>
        public Vec2 deployDir;
        public bool deployed;
        /// <summary>
        /// Set by unitDestroyed from the hero's position divided by 8.
        /// </summary>
        public Vec2 heroDiedAt;
        /// <summary>
        /// deadCount counts every destroyed unit, hero included; deadUnitsCount counts only the
        /// non-hero ones.
        /// </summary>
        public int deadCount;
        public int deadUnitsCount;
        public SquadStats squadStats;
        /// <summary>
        /// deployedCount grows as soon as dropUnit creates a unit and is the threshold in
        /// checkDone; deployedDone grows only when a deploy callback actually places a unit.
        /// </summary>
        public int deployedCount;
        public int deployedDone;
        public int retreatedCount;
        /// <summary>
        /// Id of the pending deploy timer, or -1 when there is none to cancel.
        /// </summary>
        public int deployTimer;
        /// <summary>
        /// Latches true once checkDone has removed the squad, so removal happens once.
        /// </summary>
        public bool done;
        public bool selfdeployed;
        public Flare flare;
        /// <summary>
        /// Tick at which targets was last filled; -1 keeps the first getTargets call from returning
        /// the empty cache.
        /// </summary>
        public int targetsUpdatedAt;
        public rambo.battle.entities.Entity[] targets;
        public rambo.battle.entities.Unit leader;

        /// <summary>
        /// Skips all field setup, so fields keep their type defaults: deployTimer and
        /// targetsUpdatedAt are 0 here, not -1.
        /// </summary>
        public Squad( haxe.lang.EmptyObject empty ) {
        }

        /// <summary>
        /// id is the caller's index for this squad and extId is copied from the state; the unit def
        /// must exist in State.instance.defs.units and a living hero's def in defs.heroes.
        /// </summary>
        public Squad( int id, SquadState state, SquadStats stats ) {
            unchecked {
                {
                    // Resets every field to its "none" value before the real values are assigned
                    // below.
                    this.targetsUpdatedAt = -1;
                    this.flare = null;
                    this.selfdeployed = false;
                    this.done = false;
                    this.deployTimer = -1;
                    this.retreatedCount = 0;
                    this.deployedDone = 0;
                    this.deployedCount = 0;
                    this.deadUnitsCount = 0;
                    this.deadCount = 0;
                    this.heroDiedAt = null;
                    this.deployed = false;
                    this.deployDir = null;
                    this.startPos = null;
                    this.deployPos = null;
                    this.id = -1;
                    this.extId = -1;
                    this.unitsLevel = 0;
                    this.totalCount = 0;
                    this.unitsCount = 0;
                    this.heroTaken = false;
                    this.id = id;
                    this.extId = state.id;
                    this.squadStats = stats;
                    // Only a non-null def is checked; the lookup on the next line runs either way.
                    if (( ! object.Equals(state.def, default(object)) && ! ((bool) (rambo.battle.State.instance.defs.units.exists(state.def)) ) )) {
                        throw haxe.lang.HaxeException.wrap("invalid squad unit def");
                    }

                    this.unitsDef = ((rambo.battle.UnitDef) (rambo.battle.State.instance.defs.units.get(state.def)) );
                    // Both counts start equal to the state's count; a living hero adds one to
                    // totalCount only.
                    this.totalCount = this.unitsCount = state.count;
                    this.hero = state.hero;
                    this.heroTaken = false;
                    // A hero with zero health neither counts nor has its def checked; for example
                    // count 10 with a living hero gives totalCount 11, with a dead one 10.
                    if (( ( this.hero != default(rambo.battle.HeroState) ) && ( this.hero.health > 0 ) )) {
                        if (( ! ((bool) (rambo.battle.State.instance.defs.heroes.exists(this.hero.def)) ) )) {
                            throw haxe.lang.HaxeException.wrap("invalid squad hero def");
                        }

                        int count = this.totalCount;
                        this.totalCount = ( count + 1 );
                    }

                    // Rejects an empty squad: count 0 with no living hero throws, while count 0
                    // with a living hero passes with totalCount 1.
                    if (( this.totalCount <= 0 )) {
                        throw haxe.lang.HaxeException.wrap("invalid squad");
                    }

                    this.unitsLevel = state.level;
                }
            }
        }


        /// <summary>
        /// Works in positions 8 times the contour lookup scale. It throws if already deployed, if
        /// the point is in no deploy contour, or if energy is short. Otherwise it fixes deployPos
        /// and startPos, charges energy and schedules one timer for the drop.
        /// </summary>
        public virtual void deploy( int posX, int posY, int spread, int delay ) {
            unchecked {
                rambo.battle.Squad self = this;
                if (this.deployed) {
                    throw haxe.lang.HaxeException.wrap("squad is already deployed");
                }

                rambo.battle.MapDef map = ((rambo.battle.MapDef) (rambo.battle.State.instance.defs.maps.get(rambo.battle.State.instance.mapId)) );
                // The position is divided by 8 for the contour lookup; a negative index means no
                // deploy contour holds the point.
                int i = rambo.battle.State.instance.getDeployCountour(((double) (((int) (posX) )) ) / 8, ((double) (((int) (posY) )) ) / 8);
                if (( i < 0 )) {
                    throw haxe.lang.HaxeException.wrap("invalid deploy position");
                }

                rambo.battle.ContourDef contour = ((rambo.battle.ContourDef) (map.deploy[i]) );
                // (dx, dy) is the contour's first edge; every projection below is a dot product
                // with it, ranging from 0 at vertex 0 to dx*dx+dy*dy at vertex 1.
                int dx = ( ((rambo.battle.Vec2) (contour.verts.__get(1)) ).x - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x );
                int dy = ( ((rambo.battle.Vec2) (contour.verts.__get(1)) ).y - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y );
                // Margin in projection units, from the edge length times 2.5 times 8 with integer
                // truncation.
                int length = ((int) (( ((int) (Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) * 2.5 ) * 8.0 ) );
                // Sorted boundaries of the free stretches along the edge, in pairs of start (even
                // index) and end (odd index). For dx=100, dy=0: length is 100*2.5*8 = 2000 and the
                // list is [2000, 8000].
                haxe.root.Array obstacles = new haxe.root.Array(new object[]{length, ( ( ( dx * dx ) + ( dy * dy ) ) - length )});
                {
                    int index = 0;
                    haxe.root.Array squads = rambo.battle.State.instance.squads;
                    // Cuts a band around each other deployed squad's projected deployPos out of
                    // the free stretches.
                    while ((index < squads.length)) {
                        rambo.battle.Squad s = ((rambo.battle.Squad) (squads.__get(index)) );
                        index = (index + 1);
                        bool skip;
                        // Squads not yet deployed, or deployed without a deployPos, block nothing.
                        if (s.deployed) {
                            skip = ( s.deployPos == default(rambo.battle.Vec2) );
                        }
                        else {
                            skip = true;
                        }

                        if (skip) {
                            continue;
                        }

                        // Start of the blocked band: the other squad's projection minus twice the
                        // margin.
                        int otherDist = ( ( ( dx * ( s.deployPos.x - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x ) ) + ( dy * ( s.deployPos.y - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y ) ) ) - ( 2 * length ) );
                        int l = 0;
                        while ((l < obstacles.length)) {
                            // l is the first boundary above the band start; an odd l means the
                            // start falls inside a free stretch.
                            if (( otherDist < global::haxe.lang.Runtime.toInt(obstacles.__get(l)) )) {
                                break;
                            }

                            l = (l + 1);
                        }

                        // End of the blocked band: the projection plus twice the margin.
                        int otherDist1 = ( ( ( dx * ( s.deployPos.x - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x ) ) + ( dy * ( s.deployPos.y - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y ) ) ) + ( 2 * length ) );
                        int l1 = l;
                        while ((l1 < obstacles.length)) {
                            // l1 is the first boundary at or above the band end, searched from l
                            // on.
                            if (( otherDist1 <= global::haxe.lang.Runtime.toInt(obstacles.__get(l1)) )) {
                                break;
                            }

                            l1 = (l1 + 1);
                        }

                        // A band end inside a free stretch becomes a new start; the inserted value
                        // lands at l1, so the splice below keeps it. Example with [2000, 8000] and
                        // a squad projected at 7000: band 3000..11000, l=1, l1=2, nothing is
                        // inserted, the splice removes 8000, and 3000 is inserted as an end,
                        // giving [2000, 3000].
                        if (( ( l1 % 2 ) == 1 )) {
                            obstacles.insert(l1, otherDist1);
                        }

                        obstacles.splice(l, ( l1 - l ));
                        if (( ( l % 2 ) == 1 )) {
                            obstacles.insert(l, otherDist);
                        }

                        // Once the list is empty there is no free stretch left, so the other
                        // squads need not be checked.
                        if (( obstacles.length <= 0 )) {
                            break;
                        }
                    }
                }

                this.deployDir = new rambo.battle.Vec2(( ((rambo.battle.Vec2) (contour.verts.__get(1)) ).x - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x ), ( ((rambo.battle.Vec2) (contour.verts.__get(1)) ).y - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y ));
                // Turns (x, y) into (y, -x); for an edge (100, 0) this gives (0, -100).
                this.deployDir = new rambo.battle.Vec2(this.deployDir.y, -this.deployDir.x);
                rambo.battle.Vec2 p1 = ((rambo.battle.Vec2) (contour.verts.__get(0)) );
                rambo.battle.Vec2 p2 = ((rambo.battle.Vec2) (contour.verts.__get(1)) );
                int lx = ( p2.x - p1.x );
                int ly = ( p2.y - p1.y );
                // Projects the requested point onto the edge and clamps it to the segment. With
                // p1=(0,0), p2=(100,0) and the point (30,40): dot=3000, lenSqr=10000, so
                // borderPt=(30,0).
                int dot = ( ( lx * ( posX - p1.x ) ) + ( ly * ( posY - p1.y ) ) );
                rambo.battle.Vec2 borderPt = default(rambo.battle.Vec2);
                if (( dot <= 0 )) {
                    borderPt = p1;
                }
                else {
                    int lenSqr = ( ( lx * lx ) + ( ly * ly ) );
                    if (( lenSqr <= dot )) {
                        borderPt = p2;
                    }
                    else {
                        borderPt = new rambo.battle.Vec2(( ( ( p1.x * ( lenSqr - dot ) ) + ( p2.x * dot ) ) / lenSqr ), ( ( ( p1.y * ( lenSqr - dot ) ) + ( p2.y * dot ) ) / lenSqr ));
                    }
                }

                // With no free stretches left borderPt stays as projected. Otherwise seg is the
                // first boundary at or above its projection; an odd seg means it already lies
                // inside a free stretch.
                if (( obstacles.length > 0 )) {
                    int seg = 0;
                    int p = ( ( dx * ( borderPt.x - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x ) ) + ( dy * ( borderPt.y - ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y ) ) );
                    while ((seg < obstacles.length)) {
                        if (( p <= global::haxe.lang.Runtime.toInt(obstacles.__get(seg)) )) {
                            break;
                        }

                        seg = (seg + 1);
                    }

                    // An even seg means the point is outside every free stretch, so it snaps to
                    // the nearer boundary. Past the last end it snaps to that end: with [2000,
                    // 3000] and projection 5000, seg=2 and p=3000.
                    if (( ( seg % 2 ) == 0 )) {
                        if (( seg > 0 )) {
                            if (( ( seg >= obstacles.length ) || ( ( p - global::haxe.lang.Runtime.toInt(obstacles.__get((seg - 1))) ) < ( global::haxe.lang.Runtime.toInt(obstacles.__get(seg)) - p ) ) )) {
                                p = global::haxe.lang.Runtime.toInt(obstacles.__get((seg - 1)));
                            }
                            else {
                                p = global::haxe.lang.Runtime.toInt(obstacles.__get(seg));
                            }
                        }
                        else {
                            p = global::haxe.lang.Runtime.toInt(obstacles.__get(seg));
                        }

                        // Turns the projection back into a point: vertex 0 plus the edge times p
                        // over its squared length, multiplied first so integer division loses
                        // less. For p=3000 on edge (100,0) the offset is (30,0).
                        rambo.battle.Vec2 offset = new rambo.battle.Vec2(dx, dy);
                        offset.x = ( offset.x * p );
                        offset.y = ( offset.y * p );
                        offset.x = ( offset.x / ( ( dx * dx ) + ( dy * dy ) ) );
                        offset.y = ( offset.y / ( ( dx * dx ) + ( dy * dy ) ) );
                        borderPt = new rambo.battle.Vec2(( ((rambo.battle.Vec2) (contour.verts.__get(0)) ).x + offset.x ), ( ((rambo.battle.Vec2) (contour.verts.__get(0)) ).y + offset.y ));
                    }
                }

                // True when the unit def's name is in the map's selfdeployed list.
                this.selfdeployed = ! (( map.selfdeployed.indexOf(this.unitsDef.name, default(object)) == -1 ));
                rambo.battle.Vec2[] startPoint = new rambo.battle.Vec2[]{borderPt};
                if (this.selfdeployed) {
                    // Pulls the start point back from borderPt by the deploy action's range along
                    // deployDir. With deployDir (0,-100) and range 50 the normal is (0,-5000)/100
                    // = (0,-50), so startPoint is borderPt.y + 50.
                    rambo.battle.Vec2 normal = new rambo.battle.Vec2(this.deployDir.x, this.deployDir.y);
                    int range = ((rambo.battle.ActionDef) (rambo.battle.State.instance.defs.actions.get("deploy")) ).range;
                    normal.x = ( normal.x * range );
                    normal.y = ( normal.y * range );
                    int dirLength = ((int) (Math.Sqrt(((double) (( ( this.deployDir.x * this.deployDir.x ) + ( this.deployDir.y * this.deployDir.y ) )) ))) );
                    normal.x = ( normal.x / dirLength );
                    normal.y = ( normal.y / dirLength );
                    startPoint[0] = new rambo.battle.Vec2(( borderPt.x - normal.x ), ( borderPt.y - normal.y ));
                }

                // One-element arrays let the callback below share and update these values by
                // reference.
                rambo.battle.UnitDef[] squadUnitDef = new rambo.battle.UnitDef[]{this.unitsDef};
                int[] squadUnitLevel = new int[]{this.unitsLevel};
                rambo.battle.UnitLevelDef[] squadUnitLevelDef = new rambo.battle.UnitLevelDef[]{default(rambo.battle.UnitLevelDef)};
                // The cost counts only the regular units; the hero is free. The energy check comes
                // before the mark flare and the timer, so a refused deploy leaves nothing behind.
                int cost = ( this.unitsDef.deployCost * this.unitsCount );
                if (( ! ((bool) (rambo.battle.State.instance.isEnoughEnergy(cost)) ) )) {
                    throw haxe.lang.HaxeException.wrap("not enough energy for deploy!");
                }

                // Starts a deployMark flare at the requested point, tagged with the squad id, only
                // while the squad holds no flare.
                if (( this.flare == default(rambo.battle.Flare) )) {
                    rambo.battle.Flare.start(posX, posY, this.id, spread, -1, "deployMark");
                }

                rambo.battle.UnitDef unitDef = squadUnitDef[0];
                int unitLevel = squadUnitLevel[0];
                rambo.battle.UnitLevelDef unitLevelDef = squadUnitLevelDef[0];
                rambo.battle.Vec2 nextStartPoint = startPoint[0];
                int unitsLeftToDrop = -1;
                // Value handed to the callback: -1 with no living hero; otherwise totalCount-1 for
                // a hero squadSpeed under 100, totalCount>>1 at exactly 100, and 0 above. For
                // totalCount 11 that is 10 or 5.
                if (( ( this.hero != default(rambo.battle.HeroState) ) && ( this.hero.health > 0 ) )) {
                    unitsLeftToDrop = 0;
                    rambo.battle.UnitDef def = ((rambo.battle.UnitDef) (rambo.battle.State.instance.defs.heroes.get(this.hero.def)) );
                    if (( def.squadSpeed < 100 )) {
                        unitsLeftToDrop = ( this.totalCount - 1 );
                    }
                    else {
                        if (( def.squadSpeed == 100 )) {
                            unitsLeftToDrop = ( this.totalCount >> 1 );
                        }
                    }
                }

                // The callback is given the array that holds it, so it can reach its own Function
                // object.
                haxe.lang.Function[] doDeploy = new haxe.lang.Function[]{default(haxe.lang.Function)};
                doDeploy[0] = new rambo.battle.Squad_deploy_156__Fun(squadUnitLevelDef, squadUnitLevel, squadUnitDef, unitLevelDef, unitLevel, unitDef, nextStartPoint, unitsLeftToDrop, startPoint, doDeploy, delay, borderPt, self);
                haxe.lang.Function fn = doDeploy[0];
                rambo.battle.State state = rambo.battle.State.instance;
                // Self-deployed squads start at once; others wait the given delay.
                int time = ( rambo.battle.State.instance.time + (( this.selfdeployed ) ? (0) : (delay)) );
                int timerId = state.nextTimeoutId;
                state.nextTimeoutId = ( timerId + 1 );
                // Doubles the timeout array when it is full before appending.
                if (( state.timeoutCount >= state.timeout.Length )) {
                    state.timeout = rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
                }

                int idx = state.timeoutCount;
                state.timeoutCount = ( idx + 1 );
                state.timeout[idx] = new rambo.battle.TimeoutEvent(time, fn, timerId);
                // Kept so cancelDeploy can find and remove this timer by id.
                this.deployTimer = timerId;
                // Energy is deducted only after the timer is queued; every throw in this method
                // comes before this point.
                rambo.battle.State.instance.addEnergy(-cost);
                this.deployPos = borderPt;
                this.startPos = startPoint[0];
                // Reports the deploy effect with the requested point and borderPt, both divided by
                // 8, plus the def name, direction, squad id and State's attack flag icon.
                if (( rambo.battle.State.instance.eventHandler != default(rambo.battle.IEventHandler) )) {
                    object target = new rambo.battle.Vec2f(( ((double) (borderPt.x) ) / 8 ), ( ((double) (borderPt.y) ) / 8 ));
                    rambo.battle.IEventHandler eventHandler = rambo.battle.State.instance.eventHandler;
                    string kind = "deploy";
                    rambo.battle.State fxState = rambo.battle.State.instance;
                    int fxId = fxState.nextFxId;
                    fxState.nextFxId = ( fxId + 1 );
                    rambo.battle.Vec2f position = new rambo.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 ));
                    haxe.root.Array fxArgs = new haxe.root.Array(new object[]{this.unitsDef.name, target, this.deployDir, this.id, rambo.battle.State.instance.attackFlagIcon});
                    eventHandler.StartFX(kind, fxId, position, fxArgs);
                }

                // Set only after every check has passed, so a deploy that threw can be tried
                // again.
                this.deployed = true;
            }
        }


        /// <summary>
        /// Creates one unit at a random spot within spread of the point, appends it to State's
        /// attackers, and queues a callback after delay. Each call draws two values from State's
        /// shared seed, so the number and order of calls decide every later position.
        /// </summary>
        public virtual void dropUnit( int posX, int posY, int spread, int delay, rambo.battle.UnitDef def, int level, rambo.battle.UnitLevelDef levelDef ) {
            unchecked {
                rambo.battle.Squad self = this;
                rambo.battle.State state = rambo.battle.State.instance;
                // Linear congruential step. With unchecked arithmetic seed*9301 can wrap past int
                // range, and the 27-bit mask keeps the result non-negative before the modulo gives
                // 0..233279.
                state.seed = ( ( ( ( ( state.seed * 9301 ) + 49297 ) ) & 134217727 ) % 233280 );
                // Square root of a value in 0..4095 gives 0..about 64, so radius runs from 0 to
                // about spread and spots spread evenly over the disc. For example seed 116640
                // gives sqrt(2048)=45.25, which is 70 for spread 100.
                int radius = ((int) (( ( Math.Sqrt(((double) (( ( state.seed * 4096 ) / 233280 ) )) ) * spread ) / 64.0 )) );
                state.seed = ( ( ( ( ( state.seed * 9301 ) + 49297 ) ) & 134217727 ) % 233280 );
                // Second draw scaled to a whole angle in 0..359.
                int angle = ( ( state.seed * 360 ) / 233280 );
                // sinTable is read only for 0..180; angles above 180 use 360 minus the angle with
                // the sign flipped.
                int angleX = ( ( ( angle % 360 ) + 360 ) % 360 );
                int dirX;
                if (( angleX > 180 )) {
                    angleX = ( 360 - angleX );
                    dirX = -rambo.battle.MathUtils.sinTable[angleX];
                }
                else {
                    dirX = rambo.battle.MathUtils.sinTable[angleX];
                }

                // Adding 90 degrees reads the cosine from the same table for the other axis.
                int angleY = ( angle + 90 );
                angleY = ( ( ( angleY % 360 ) + 360 ) % 360 );
                int dirY;
                if (( angleY > 180 )) {
                    angleY = ( 360 - angleY );
                    dirY = -rambo.battle.MathUtils.sinTable[angleY];
                }
                else {
                    dirY = rambo.battle.MathUtils.sinTable[angleY];
                }

                // Offset is radius times the table value divided by 1048576 on each axis.
                rambo.battle.Vec2 pos = new rambo.battle.Vec2(( posX + ( ( radius * dirX ) / 1048576 ) ), ( posY + ( ( radius * dirY ) / 1048576 ) ));
                // findSpaceAt returns the position actually used, replacing the random one.
                pos = rambo.battle.State.instance.occupancy.findSpaceAt(posX, posY, -spread, pos.x, pos.y);
                // The def's ctor is called dynamically with the def, level, position, squad id,
                // the current nextUnitId and the level def.
                rambo.battle.entities.Unit newUnit = ((rambo.battle.entities.Unit) (def.ctor.__hx_invokeDynamic(new haxe.root.Array(new object[]{def, level, pos.x, pos.y, this.id, rambo.battle.State.instance.nextUnitId, levelDef}))) );
                if (( rambo.battle.State.instance.attackersCount >= rambo.battle.State.instance.attackers.Length )) {
                    rambo.battle.State.instance.attackers = rambo.battle.State.doubleVector_rambo_battle_entities_Unit(rambo.battle.State.instance.attackers);
                }

                rambo.battle.entities.Unit[] attackers = rambo.battle.State.instance.attackers;
                rambo.battle.State attackerState = rambo.battle.State.instance;
                int idx = attackerState.attackersCount;
                attackerState.attackersCount = ( idx + 1 );
                attackers[idx] = newUnit;
                // Advanced after the constructor call, so the unit got the old value.
                rambo.battle.State.instance.nextUnitId = ( rambo.battle.State.instance.nextUnitId + 1 );
                rambo.battle.State timers = rambo.battle.State.instance;
                int time = ( rambo.battle.State.instance.time + delay );
                int timerId = timers.nextTimeoutId;
                timers.nextTimeoutId = ( timerId + 1 );
                if (( timers.timeoutCount >= timers.timeout.Length )) {
                    timers.timeout = rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(timers.timeout);
                }

                int slot = timers.timeoutCount;
                timers.timeoutCount = ( slot + 1 );
                // Callback runs delay after now with the new unit and its position.
                rambo.battle.TimeoutEvent entry = new rambo.battle.TimeoutEvent(time, new rambo.battle.Squad_dropUnit_259__Fun(newUnit, pos, self), timerId);
                timers.timeout[slot] = entry;
                // Counted when scheduled, not when placed, so checkDone waits for this unit to die
                // or retreat.
                this.deployedCount = ( this.deployedCount + 1 );
            }
        }


        /// <summary>
        /// Queues one timer after delay that carries the point, spread, period and duration. No
        /// energy is charged and deployTimer is left unchanged.
        /// </summary>
        public virtual void drop( int posX, int posY, int spread, int period, int delay, int duration ) {
            rambo.battle.Squad self = this;
            if (this.deployed) {
                throw haxe.lang.HaxeException.wrap("squad is already deployed");
            }

            rambo.battle.State timers = rambo.battle.State.instance;
            int time = ( rambo.battle.State.instance.time + delay );
            int timerId = timers.nextTimeoutId;
            timers.nextTimeoutId = ( timerId + 1 );
            if (( timers.timeoutCount >= timers.timeout.Length )) {
                timers.timeout = rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(timers.timeout);
            }

            int idx = timers.timeoutCount;
            timers.timeoutCount = ( idx + 1 );
            rambo.battle.TimeoutEvent entry = new rambo.battle.TimeoutEvent(time, new rambo.battle.Squad_drop_283__Fun(spread, posY, posX, period, duration, self), timerId);
            timers.timeout[idx] = entry;
            // Set at scheduling time, so a second deploy or drop throws at once.
            this.deployed = true;
        }


        /// <summary>
        /// Removes the pending deploy timer if any, then runs checkDone and marks the squad
        /// deployed. With no units dropped, 0 dead plus 0 retreated already reaches deployedCount
        /// 0, so the squad is removed right away.
        /// </summary>
        public virtual void cancelDeploy() {
            if (( this.deployTimer >= 0 )) {
                rambo.battle.State timers = rambo.battle.State.instance;
                int deployTimer = this.deployTimer;
                int index = 0;
                int count = timers.timeoutCount;
                while ((index < count)) {
                    int i = index++;
                    // Removal swaps in another entry instead of shifting, so timer order in the
                    // array is not kept.
                    if (( timers.timeout[i].id == deployTimer )) {
                        // Entries up to curTimeout count as visited: the removed slot takes
                        // curTimeout's entry, the last entry moves into curTimeout's slot, and
                        // curTimeout drops by one so that entry lies past it.
                        if (( ( timers.curTimeout >= 0 ) && ( i <= timers.curTimeout ) )) {
                            timers.timeout[i] = timers.timeout[timers.curTimeout];
                            timers.timeout[timers.curTimeout] = timers.timeout[( timers.timeoutCount - 1 )];
                            timers.curTimeout = ( timers.curTimeout - 1 );
                        }
                        else {
                            timers.timeout[i] = timers.timeout[( timers.timeoutCount - 1 )];
                        }

                        // Only the first matching id is removed.
                        timers.timeoutCount = ( timers.timeoutCount - 1 );
                        break;
                    }
                }
            }

            this.deployTimer = -1;
            this.checkDone();
            this.deployed = true;
        }


        /// <summary>
        /// Every death counts toward checkDone; a hero death records a position and does not raise
        /// deadUnitsCount.
        /// </summary>
        public virtual void unitDestroyed( rambo.battle.entities.Unit unit ) {
            this.deadCount = ( this.deadCount + 1 );
            if (((rambo.battle.UnitDef) (unit._def) ).isHero) {
                this.heroDiedAt = new rambo.battle.Vec2(( unit.posX / 8 ), ( unit.posY / 8 ));
            }
            else {
                this.deadUnitsCount = ( this.deadUnitsCount + 1 );
            }

            this.checkDone();
        }


        /// <summary>
        /// Counts the retreat, then either schedules a walk back for self-deployed squads or
        /// reports an immediate retreat, and ends with checkDone.
        /// </summary>
        public virtual void unitRetreated( rambo.battle.entities.Unit unit ) {
            unchecked {
                this.retreatedCount = ( this.retreatedCount + 1 );
                if (this.selfdeployed) {
                    // The retreat action's delay is used both as the walk duration and as the
                    // timer delay.
                    int time = ((rambo.battle.ActionDef) (rambo.battle.State.instance.defs.actions.get("retreat")) ).delay;
                    rambo.battle.Vec2 point = this.startPos;
                    // Regular units head to startPos; the hero goes behind deployPos by
                    // speed*delay/1000 along deployDir. Speed 200 and delay 1500 give 300.
                    if (((rambo.battle.UnitDef) (unit._def) ).isHero) {
                        rambo.battle.Vec2 normal = new rambo.battle.Vec2(this.deployDir.x, this.deployDir.y);
                        int distance = ( ( ((rambo.battle.UnitDef) (unit._def) ).speed * time ) / 1000 );
                        normal.x = ( normal.x * distance );
                        normal.y = ( normal.y * distance );
                        int dirLength = ((int) (Math.Sqrt(((double) (( ( this.deployDir.x * this.deployDir.x ) + ( this.deployDir.y * this.deployDir.y ) )) ))) );
                        normal.x = ( normal.x / dirLength );
                        normal.y = ( normal.y / dirLength );
                        rambo.battle.Vec2 origin = this.deployPos;
                        point = new rambo.battle.Vec2(( origin.x - normal.x ), ( origin.y - normal.y ));
                    }

                    if (( rambo.battle.State.instance.eventHandler != default(rambo.battle.IEventHandler) )) {
                        rambo.battle.Vec2f from = new rambo.battle.Vec2f(( ((double) (unit.posX) ) / 8 ), ( ((double) (unit.posY) ) / 8 ));
                        rambo.battle.Vec2f to = new rambo.battle.Vec2f(( ((double) (point.x) ) / 8 ), ( ((double) (point.y) ) / 8 ));
                        // Reports a move from the unit's position to the target, both divided by
                        // 8, from now until now plus delay.
                        rambo.battle.State.instance.eventHandler.UnitMove(unit.id, from, rambo.battle.State.instance.time, to, ( rambo.battle.State.instance.time + time ));
                    }

                    rambo.battle.State timers = rambo.battle.State.instance;
                    int fireAt = ( rambo.battle.State.instance.time + time );
                    int timerId = timers.nextTimeoutId;
                    timers.nextTimeoutId = ( timerId + 1 );
                    if (( timers.timeoutCount >= timers.timeout.Length )) {
                        timers.timeout = rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(timers.timeout);
                    }

                    int idx = timers.timeoutCount;
                    timers.timeoutCount = ( idx + 1 );
                    // Callback receives only the unit and fires when the walk ends.
                    rambo.battle.TimeoutEvent entry = new rambo.battle.TimeoutEvent(fireAt, new rambo.battle.Squad_unitRetreated_332__Fun(unit), timerId);
                    timers.timeout[idx] = entry;
                }
                else {
                    if (( rambo.battle.State.instance.eventHandler != default(rambo.battle.IEventHandler) )) {
                        rambo.battle.State.instance.eventHandler.UnitRetreat(unit.id);
                    }
                }

                this.checkDone();
                // The retreat effect at deployPos fires only on the call that finished the squad.
                if (( this.done && ( rambo.battle.State.instance.eventHandler != default(rambo.battle.IEventHandler) ) )) {
                    rambo.battle.Vec2f fxPos = new rambo.battle.Vec2f(( ((double) (this.deployPos.x) ) / 8 ), ( ((double) (this.deployPos.y) ) / 8 ));
                    rambo.battle.IEventHandler eventHandler = rambo.battle.State.instance.eventHandler;
                    string kind = "retreat";
                    rambo.battle.State fxState = rambo.battle.State.instance;
                    int fxId = fxState.nextFxId;
                    fxState.nextFxId = ( fxId + 1 );
                    haxe.root.Array fxArgs = new haxe.root.Array(new object[]{this.id});
                    eventHandler.StartFX(kind, fxId, fxPos, fxArgs);
                }
            }
        }


        /// <summary>
        /// Done once deadCount+retreatedCount reaches deployedCount: with 5 deployed, 2 dead and 3
        /// retreated it ends. The done flag keeps removeSquad from running twice.
        /// </summary>
        public virtual void checkDone() {
            if (( this.done || ( ( this.deadCount + this.retreatedCount ) < this.deployedCount ) )) {
                return;
            }

            this.done = true;
            rambo.battle.State.instance.removeSquad();
        }


        /// <summary>
        /// Returns up to four targets near the leader, computed at most once per tick. A result
        /// with nothing found returns null and leaves the cache stale, so the next call in the same
        /// tick searches again.
        /// </summary>
        public virtual rambo.battle.entities.Entity[] getTargets() {
            unchecked {
                rambo.battle.Squad self = this;
                if (( this.targetsUpdatedAt == rambo.battle.State.instance.time )) {
                    return this.targets;
                }

                // The leader is only replaced when missing or dead; the new one is this squad's
                // living attacker with the most health, the first one winning ties.
                if (( ( this.leader == default(rambo.battle.entities.Unit) ) || ( this.leader.health <= 0 ) )) {
                    int index = 0;
                    int count = rambo.battle.State.instance.attackersCount;
                    while ((index < count)) {
                        rambo.battle.entities.Unit unit = rambo.battle.State.instance.attackers[index];
                        index = (index + 1);
                        if (( ( unit.squadId != this.id ) || ( unit.health <= 0 ) )) {
                            continue;
                        }

                        if (( ( this.leader == default(rambo.battle.entities.Unit) ) || ( unit.health > this.leader.health ) )) {
                            this.leader = unit;
                        }
                    }
                }

                // This value is the query bound for both searches and the starting score of every
                // slot; the callbacks share these arrays and fill res, scores and found.
                int[] bestScore = new int[]{64000000};
                int maxResults = 4;
                rambo.battle.entities.Entity[] res = new rambo.battle.entities.Entity[maxResults];
                int[] scores = new int[maxResults];
                {
                    int index = 0;
                    while ((index < maxResults)) {
                        int i = index++;
                        res[i] = default(rambo.battle.entities.Entity);
                        scores[i] = bestScore[0];
                    }
                }

                int[] found = new int[1];
                // Static objects are queried first, then defenders, both from the leader's
                // position.
                rambo.battle.State.instance.objBVH.query(this.leader.posX, this.leader.posY, bestScore[0], new rambo.battle.Squad_getTargets_385__Fun(bestScore, found, scores, res, self));
                rambo.battle.State.instance.defendersBVH.query(this.leader.posX, this.leader.posY, bestScore[0], new rambo.battle.Squad_getTargets_409__Fun(bestScore, found, scores, res, self));
                // found can count more hits than the four slots, so it is capped before copying.
                if (( maxResults < found[0] )) {
                    found[0] = maxResults;
                }

                if (( found[0] <= 0 )) {
                    return default(rambo.battle.entities.Entity[]);
                }

                // A fresh array sized to the hits is cached, so callers holding the previous
                // result keep it unchanged.
                this.targets = new rambo.battle.entities.Entity[found[0]];
                global::System.Array.Copy(((global::System.Array) (res) ), 0, ((global::System.Array) (this.targets) ), 0, found[0]);
                this.targetsUpdatedAt = rambo.battle.State.instance.time;
                return this.targets;
            }
        }
    }
}


namespace rambo.battle {
    /// <summary>
    /// Timer callback that places one unit at its border point, unless the unit has already
    /// retreated. With no squad flare the unit is ordered straight to that point; otherwise it
    /// joins the flare. It counts each placement, and the flare is released and cleared once
    /// placements reach the squad's totalCount.
    /// </summary>
    public class Squad_deploy_185__Fun : haxe.lang.Function {

        public Squad_deploy_185__Fun( rambo.battle.entities.Unit newUnit, rambo.battle.Vec2 borderPt, rambo.battle.Squad squad ) : base(0, 0) {
            unchecked {
                this.newUnit = newUnit;
                this.borderPt = borderPt;
                this.squad = squad;
            }
        }


        public rambo.battle.entities.Unit newUnit;

        public rambo.battle.Vec2 borderPt;

        public rambo.battle.Squad squad;

        public override object __hx_invoke0_o() {
            unchecked {
                // A unit that retreated before its timer fired is skipped and not counted in
                // deployedDone.
                if (object.ReferenceEquals(this.newUnit.state, rambo.battle.entities.UnitState.RETREATED)) {
                    return default(object);
                }

                this.newUnit.deployAt(this.borderPt);
                if (( this.squad.flare == default(rambo.battle.Flare) )) {
                    this.newUnit.orderTargetPos(this.borderPt.x, this.borderPt.y, 1);
                }
                else {
                    this.squad.flare.addUnit(this.newUnit);
                }

                this.squad.deployedDone = ( this.squad.deployedDone + 1 );
                // Equality with totalCount releases the flare exactly once, and clearing it lets a
                // later deploy start a new one.
                if (( ( this.squad.deployedDone == this.squad.totalCount ) && ( this.squad.flare != default(rambo.battle.Flare) ) )) {
                    this.squad.flare.remRef();
                    this.squad.flare = default(rambo.battle.Flare);
                }

                return default(object);
            }
        }

    }
}
