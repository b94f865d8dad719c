/*
 * Keeps a rally point that units of one squad or of all squads head for, picks what they attack
 * there, and tracks when the point can be let go. start builds the flare, ties it to the target
 * found by findTarget, starts its effect, hands it to the matching squads, and sends their units
 * on the field to it through addUnit. The flare lives while any squad holds a reference (refs) or
 * any unit is in units. removeUnit and remRef call finish once both reach zero, and abort, run by
 * the timeout, forces that end. finish does its cleanup only once: it cancels the timeout, leaves
 * the target and stops the effect.
 */
namespace rambo.battle {
	/// <summary>
	/// A flare: a point, and maybe a target near it, that units of one squad or of all squads head
	/// for. The deploy mark and the flare action use it.
	/// </summary>
	public class Flare : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Builds an instance without the setup in __hx_ctor_rambo_battle_Flare, so units stays
		/// null and fxId and timeoutId stay 0 rather than -1 until they are set.
		/// </summary>
		public Flare(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Flare(int posX, int posY, int range, int squadId) {
			global::rambo.battle.Flare.__hx_ctor_rambo_battle_Flare(this, posX, posY, range, squadId);
		}
		
		
		/// <summary>
		/// The value -1 in fxId and timeoutId marks that no effect and no timeout exist, and finish
		/// checks it before stopping or clearing them. refs starts at 0 and start counts it up once
		/// per squad.
		/// </summary>
		public static void __hx_ctor_rambo_battle_Flare(global::rambo.battle.Flare __hx_this, int posX, int posY, int range, int squadId) {
			__hx_this.finished = false;
			__hx_this.timeoutId = -1;
			__hx_this.fxId = -1;
			__hx_this.refs = 0;
			__hx_this.units = new global::haxe.root.Array();
			__hx_this.target = null;
			__hx_this.posX = posX;
			__hx_this.posY = posY;
			__hx_this.range = range;
			__hx_this.squadId = squadId;
		}
		
		
		public int posX;
		
		public int posY;
		
		public int range;
		
		public int squadId;
		
		/// <summary>
		/// Null when findTarget found nothing; units then walk to the point instead.
		/// </summary>
		public global::rambo.battle.entities.Entity target;
		
		/// <summary>
		/// Units now heading for the flare, each listed once, because addUnit only pushes a unit
		/// whose targetFlare is not already this flare.
		/// </summary>
		public global::haxe.root.Array units;
		
		/// <summary>
		/// Number of squads whose current flare this is; the flare cannot finish while this is
		/// above zero.
		/// </summary>
		public int refs;
		
		public int fxId;
		
		public int timeoutId;
		
		/// <summary>
		/// Once true it stays true; addUnit then only sends units to the point, and finish returns
		/// at once.
		/// </summary>
		public bool finished;
		
		/// <summary>
		/// Sets a flare at (posX, posY), in sub-units, for squad squadId (its index in
		/// State.squads) or, with -1, for every squad. The flare's target is the standing building
		/// nearest the point within range, else the living defender nearest it within range, else
		/// the point itself. Each squad takes the flare as its current one, so units it deploys later
		/// join it, and holds a reference until it releases it with remRef. Units of the squads
		/// already on the field join at once. A positive duration ends the flare after that many ms;
		/// fx names the effect shown for it.
		/// </summary>
		public static global::rambo.battle.Flare start(int posX, int posY, int squadId, int range, int duration, string fx) {
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			global::rambo.battle.Flare flare = new global::rambo.battle.Flare(posX, posY, range, squadId);
			// The target is set before squads and units are handled, so addUnit below already
			// orders attacks on it. The target also keeps the flare in its own list, and finish
			// removes it from there.
			flare.target = global::rambo.battle.Flare.findTarget(posX, posY, range);
			if (( flare.target != null )) {
				flare.target.addFlare(flare);
			}
			
			if (( state.eventHandler != null )) {
				// Effect ids come from a shared counter. With no eventHandler, fxId stays -1 and
				// finish skips StopFX. The position is divided by 8, so posX 40 and posY 12 give
				// (5.0, 1.5).
				flare.fxId = state.nextFxId++;
				state.eventHandler.StartFX(fx, flare.fxId, new global::rambo.battle.Vec2f(( ((double) (posX) ) / 8.0 ), ( ((double) (posY) ) / 8.0 )), null);
			}
			
			int i = 0;
			while (( i < state.squads.length )) {
				global::rambo.battle.Squad squad = ((global::rambo.battle.Squad) (state.squads.__get(i)) );
				// A squadId below 0 matches every squad.
				if (( ( squadId < 0 ) || ( squad.id == squadId ) )) {
					// The squad's previous flare is released first. If that was its last reference
					// and it has no units, it finishes here.
					if (( squad.flare != null )) {
						squad.flare.remRef();
					}
					
					squad.flare = flare;
					// One reference per squad, so with -1 and three squads refs ends at 3.
					flare.refs++;
				}
				
				++i;
			}
			
			int u = 0;
			while (( u < state.attackersCount )) {
				global::rambo.battle.entities.Unit unit = state.attackers[u++];
				// Units that are dead, not deployed or retreating are skipped.
				if (( ( ( ( ( squadId < 0 ) || ( unit.squadId == squadId ) ) && ( unit.health > 0 ) ) && unit.deployed ) && !(unit.retreating) )) {
					flare.addUnit(unit);
				}
				
			}
			
			if (( duration > 0 )) {
				// abort runs at state.time + duration: time 1000 and duration 5000 give 6000. With
				// 0 or less there is no timeout, and the flare lasts until its units and
				// references are gone. The hash passed here matches the abort case in
				// __hx_invokeField.
				flare.timeoutId = state.addTimeout(( state.time + duration ), new global::haxe.lang.Closure(flare, "abort", 452578224));
			}
			
			return flare;
		}
		
		
		/// <summary>
		/// Distances are compared squared, so no square root is needed. Any building within range
		/// wins even when a living defender stands nearer. With nothing in range the result is
		/// null.
		/// </summary>
		public static global::rambo.battle.entities.Entity findTarget(int posX, int posY, int range) {
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			int rangeSq = ( range * range );
			global::rambo.battle.entities.Entity best = null;
			// bestSq starts at the squared range, so anything farther is rejected; range 16 gives
			// 256.
			int bestSq = rangeSq;
			int i = 0;
			while (( i < state.objects.Length )) {
				// The as-cast gives null for objects that are not buildings, and those are skipped
				// along with dead ones.
				global::rambo.battle.entities.Building b = ( ((object) (state.objects[i++]) ) as global::rambo.battle.entities.Building );
				if (( ( b == null ) || ( b.health <= 0 ) )) {
					continue;
				}
				
				// Distance to the building's footprint, 0 when the point is on it.
				int dx = ( (posX < b.extMinX) ) ? (( b.extMinX - posX )) : (( (posX > b.extMaxX) ) ? (( posX - b.extMaxX )) : (0));
				int dy = ( (posY < b.extMinY) ) ? (( b.extMinY - posY )) : (( (posY > b.extMaxY) ) ? (( posY - b.extMaxY )) : (0));
				// For point (10,10) and a box spanning X 20..30 and Y 0..40, dx is 10 and dy is 0,
				// so d is 100, which is within range 16's 256.
				int d = ( ( dx * dx ) + ( dy * dy ) );
				if (( d <= bestSq )) {
					// The first candidate may lie exactly on the range edge. Any later one must be
					// strictly closer, so on a tie the object found first is kept.
					if (( ( best == null ) || ( d < bestSq ) )) {
						best = b;
						bestSq = d;
					}
					
				}
				
			}
			
			if (( best != null )) {
				return best;
			}
			
			// Reached only when no building was found, so bestSq still holds the squared range.
			int j = 0;
			while (( j < state.defendersCount )) {
				global::rambo.battle.entities.Unit def = state.defenders[j++];
				if (( def.health <= 0 )) {
					continue;
				}
				
				// Defenders are measured to their position, not to a box.
				int dx1 = ( def.posX - posX );
				int dy1 = ( def.posY - posY );
				int d1 = ( ( dx1 * dx1 ) + ( dy1 * dy1 ) );
				if (( ( d1 <= bestSq ) && ( ( best == null ) || ( d1 < bestSq ) ) )) {
					best = def;
					bestSq = d1;
				}
				
			}
			
			return best;
		}
		
		
		/// <summary>
		/// The unit leaves any other flare and heads for this one: it attacks the target, or walks
		/// to within range of the point when there is no target.
		/// </summary>
		public virtual void addUnit(global::rambo.battle.entities.Unit unit) {
			// A finished flare takes no more units. The unit is only sent to the point with the
			// flare's range, and its targetFlare is left as it was.
			if (this.finished) {
				unit.orderTargetPos(this.posX, this.posY, this.range);
				return;
			}
			
			// Leaving the old flare can finish it, if this unit was its last and no squad still
			// holds it.
			if (( ( unit.targetFlare != null ) && ( unit.targetFlare != this ) )) {
				unit.targetFlare.removeUnit(unit);
			}
			
			// A unit re-added to its current flare is not pushed twice, but it still gets its
			// order again below.
			if (( unit.targetFlare != this )) {
				this.units.push(unit);
			}
			
			unit.targetFlare = this;
			if (( this.target != null )) {
				unit.orderTargetObj(this.target);
			}
			else {
				unit.orderTargetPos(this.posX, this.posY, this.range);
			}
			
		}
		
		
		/// <summary>
		/// The unit arrived, died or was ordered elsewhere. The flare ends when it has no units and
		/// no squad holds it any more.
		/// </summary>
		public virtual void removeUnit(global::rambo.battle.entities.Unit unit) {
			// A unit that is not in the list leaves the list unchanged.
			this.units.@remove(unit);
			// The unit's link is cleared only if it still points here, so a unit that has moved to
			// another flare keeps that one.
			if (( unit.targetFlare == this )) {
				unit.targetFlare = null;
			}
			
			// Both counts must reach zero. A flare still held by a squad lives on with no units,
			// for example right after start when no unit was on the field.
			if (( ( this.units.length <= 0 ) && ( this.refs <= 0 ) )) {
				this.finish();
			}
			
		}
		
		
		/// <summary>
		/// A squad releases the flare.
		/// </summary>
		public virtual void remRef() {
			// Called once for each squad that drops the flare; finishing also needs the unit list
			// to be empty.
			this.refs--;
			if (( ( this.units.length <= 0 ) && ( this.refs <= 0 ) )) {
				this.finish();
			}
			
		}
		
		
		/// <summary>
		/// Ends the flare at once: its target is gone or its time is up. Its units keep going after
		/// what they were ordered to, and the squads drop it.
		/// </summary>
		public virtual void abort() {
			// The list is swapped for an empty one first, so a later removeUnit on these units
			// finds nothing to remove and its finish call returns at once.
			global::haxe.root.Array us = this.units;
			this.units = new global::haxe.root.Array();
			int i = 0;
			while (( i < us.length )) {
				global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (us.__get(i++)) );
				// Units get no new orders here; only their link to this flare is cleared.
				if (( unit.targetFlare == this )) {
					unit.targetFlare = null;
				}
				
			}
			
			global::haxe.root.Array squads = global::rambo.battle.State.instance.squads;
			int s = 0;
			while (( s < squads.length )) {
				global::rambo.battle.Squad squad = ((global::rambo.battle.Squad) (squads.__get(s++)) );
				// Squads drop the flare directly rather than through remRef. refs is zeroed below
				// to match, so finish runs even while squads held it.
				if (( squad.flare == this )) {
					squad.flare = null;
				}
				
			}
			
			this.refs = 0;
			this.finish();
		}
		
		
		/// <summary>
		/// The finished flag makes repeat calls from removeUnit, remRef or abort return at once.
		/// </summary>
		public virtual void finish() {
			if (this.finished) {
				return;
			}
			
			this.finished = true;
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			// Cancelling the timeout stops abort from firing after the flare has already ended.
			if (( this.timeoutId >= 0 )) {
				state.clearTimeout(this.timeoutId);
				this.timeoutId = -1;
			}
			
			// The call is skipped when the target has no flares list.
			if (( ( this.target != null ) && ( this.target.flares != null ) )) {
				this.target.removeFlare(this);
			}
			
			if (( ( this.fxId >= 0 ) && ( state.eventHandler != null ) )) {
				state.eventHandler.StopFX(this.fxId);
			}
			
		}
		
		
		/// <summary>
		/// Sets an int field from a double matched by hash, truncating toward zero as the C# cast
		/// does, so 3.7 becomes 3. Any hash not matched here goes to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1247577156:
				{
					this.posX = ((int) (value) );
					return value;
				}
				
				
				case 1247577157:
				{
					this.posY = ((int) (value) );
					return value;
				}
				
				
				case 1679795645:
				{
					this.range = ((int) (value) );
					return value;
				}
				
				
				case 2059653429:
				{
					this.squadId = ((int) (value) );
					return value;
				}
				
				
				case 1269256128:
				{
					this.refs = ((int) (value) );
					return value;
				}
				
				
				case 1137119693:
				{
					this.fxId = ((int) (value) );
					return value;
				}
				
				
				case 1491862748:
				{
					this.timeoutId = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Numbers and booleans are converted with the runtime helpers. target and units are cast,
		/// which throws for a value of another type; null passes. The given value is returned
		/// unchanged.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1247577156:
				{
					this.posX = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1247577157:
				{
					this.posY = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1679795645:
				{
					this.range = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2059653429:
				{
					this.squadId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 116192081:
				{
					this.target = ((global::rambo.battle.entities.Entity) (value) );
					return value;
				}
				
				
				case 652700015:
				{
					this.units = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 1269256128:
				{
					this.refs = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1137119693:
				{
					this.fxId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1491862748:
				{
					this.timeoutId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 353276786:
				{
					this.finished = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method hashes give a Closure bound to this instance. Field hashes return the stored
		/// value, with ints boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 109002835:
				{
					return new global::haxe.lang.Closure(this, "finish", 109002835);
				}
				
				
				case 452578224:
				{
					return new global::haxe.lang.Closure(this, "abort", 452578224);
				}
				
				
				case 74615833:
				{
					return new global::haxe.lang.Closure(this, "remRef", 74615833);
				}
				
				
				case 1254687976:
				{
					return new global::haxe.lang.Closure(this, "removeUnit", 1254687976);
				}
				
				
				case 166137157:
				{
					return new global::haxe.lang.Closure(this, "addUnit", 166137157);
				}
				
				
				case 1247577156:
				{
					return this.posX;
				}
				
				
				case 1247577157:
				{
					return this.posY;
				}
				
				
				case 1679795645:
				{
					return this.range;
				}
				
				
				case 2059653429:
				{
					return this.squadId;
				}
				
				
				case 116192081:
				{
					return this.target;
				}
				
				
				case 652700015:
				{
					return this.units;
				}
				
				
				case 1269256128:
				{
					return this.refs;
				}
				
				
				case 1137119693:
				{
					return this.fxId;
				}
				
				
				case 1491862748:
				{
					return this.timeoutId;
				}
				
				
				case 353276786:
				{
					return this.finished;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only the int fields answer here, widened to double; target, units and finished go to the
		/// base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1247577156:
				{
					return ((double) (this.posX) );
				}
				
				
				case 1247577157:
				{
					return ((double) (this.posY) );
				}
				
				
				case 1679795645:
				{
					return ((double) (this.range) );
				}
				
				
				case 2059653429:
				{
					return ((double) (this.squadId) );
				}
				
				
				case 1269256128:
				{
					return ((double) (this.refs) );
				}
				
				
				case 1137119693:
				{
					return ((double) (this.fxId) );
				}
				
				
				case 1491862748:
				{
					return ((double) (this.timeoutId) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// removeUnit and addUnit take their unit from the first slot of dynargs. Matched methods
		/// return null; other hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 109002835:
				{
					this.finish();
					break;
				}
				
				
				case 452578224:
				{
					this.abort();
					break;
				}
				
				
				case 74615833:
				{
					this.remRef();
					break;
				}
				
				
				case 1254687976:
				{
					this.removeUnit(((global::rambo.battle.entities.Unit) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 166137157:
				{
					this.addUnit(((global::rambo.battle.entities.Unit) (dynargs.__get(0)) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Adds the field names, last declared first, before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("finished");
			baseArr.push("timeoutId");
			baseArr.push("fxId");
			baseArr.push("refs");
			baseArr.push("units");
			baseArr.push("target");
			baseArr.push("squadId");
			baseArr.push("range");
			baseArr.push("posY");
			baseArr.push("posX");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
