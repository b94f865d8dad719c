/*
 * Holds one cell of a global map, read from a loosely typed object, and keeps it current through
 * changes addressed by a path. The constructor copies each field the source object carries; cellId
 * is read whether or not it is present. Dispatch later pops a key off a path stack and does one of
 * two things: it replaces the matching field and raises that field's Changed event, or it passes
 * the rest of the path to the nested BattleRewardAtStake. Each public property reads its backing
 * field through a protected _get_ method, so readers always see what the constructor or the last
 * Dispatch stored.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class GlobalMapCell : elravan.clientapi.IDispatcher {
		
		
		/// <summary>
		/// Fields missing from value keep their C# defaults: null for every nullable number, string
		/// and battleReward. A reader therefore sees the same null for a field that was absent and
		/// a field that was never set.
		/// </summary>
		public GlobalMapCell(object value) {
			unchecked {
				{
					// Each optional field is guarded by Reflect.hasField, so a source without
					// attackAttemptCounter leaves _attackAttemptCounter null rather than
					// converting a missing value.
					if (haxe.root.Reflect.hasField(value, "attackAttemptCounter")) {
						this._attackAttemptCounter = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackAttemptCounter", 18388823, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "battleReward")) {
						// The nested reward is built by passing the raw sub-object to
						// BattleRewardAtStake's own constructor; later forwarded changes update
						// this same instance in place.
						this._battleReward = new lanvetor.rambo.gameData.BattleRewardAtStake(global::haxe.lang.Runtime.getField(value, "battleReward", 2141130439, true));
					}
					
					// cellId is the only field here read without a hasField check, so the source
					// is expected to carry it.
					this._cellId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true)) ));
					if (haxe.root.Reflect.hasField(value, "flagId")) {
						this._flagId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "flagId", 941199015, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "lastTributeTime")) {
						this._lastTributeTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastTributeTime", 1418071462, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "level")) {
						this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "name")) {
						this._name = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "name", 1224700491, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "npcMapId")) {
						this._npcMapId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "npcMapId", 1890799606, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "playerClanId")) {
						this._playerClanId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "playerClanId", 16672658, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "playerId")) {
						this._playerId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "playerId", 1213433244, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "playerMapId")) {
						this._playerMapId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "playerMapId", 167693942, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "takenCount")) {
						this._takenCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "takenCount", 941034760, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "takeoverTime")) {
						this._takeoverTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "takeoverTime", 1823906504, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "time")) {
						this._time = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "time", 1291635725, true));
					}
					
				}
				
			}
		}
		
		
		
		/// <summary>
		/// Backing field written by the constructor and by Dispatch; null means either the source
		/// had no attackAttemptCounter or a later change set it to null.
		/// </summary>
		protected int? _attackAttemptCounter;
		
		/// <summary>
		/// Raised by Dispatch right after the field is replaced, with the new value, and without
		/// comparing it to the old one, so an identical value still notifies; the constructor never
		/// raises it.
		/// </summary>
		public event System.Action<int?> attackAttemptCounterChanged;
		
		/// <summary>
		/// There is no setter, so outside code changes this value through Dispatch, which also
		/// raises attackAttemptCounterChanged.
		/// </summary>
		public int? attackAttemptCounter {
			get {
				return this._get_attackAttemptCounter();
			}
		}
		
		
		/// <summary>
		/// Non-virtual and returns the field untouched, so the public property always reports
		/// exactly what was last stored.
		/// </summary>
		protected int? _get_attackAttemptCounter() {
			return this._attackAttemptCounter;
		}
		
		/// <summary>
		/// Nested reward object: a whole-value change replaces it with a new instance, and a longer
		/// path is forwarded into the existing one.
		/// </summary>
		protected BattleRewardAtStake _battleReward;
		
		/// <summary>
		/// Raised only when battleReward itself is replaced; changes forwarded into the nested
		/// reward do not raise it, so listeners on inner values must subscribe to the reward
		/// object.
		/// </summary>
		public event System.Action<BattleRewardAtStake> battleRewardChanged;
		
		public BattleRewardAtStake battleReward {
			get {
				return this._get_battleReward();
			}
		}
		
		
		protected BattleRewardAtStake _get_battleReward() {
			return this._battleReward;
		}
		
		/// <summary>
		/// Read unconditionally by the constructor; Dispatch also converts changes to it without
		/// the null branch used for the optional strings.
		/// </summary>
		protected string _cellId;
		
		public event System.Action<string> cellIdChanged;
		
		public string cellId {
			get {
				return this._get_cellId();
			}
		}
		
		
		protected string _get_cellId() {
			return this._cellId;
		}
		
		protected string _flagId;
		
		public event System.Action<string> flagIdChanged;
		
		public string flagId {
			get {
				return this._get_flagId();
			}
		}
		
		
		protected string _get_flagId() {
			return this._flagId;
		}
		
		protected double? _lastTributeTime;
		
		public event System.Action<double?> lastTributeTimeChanged;
		
		public double? lastTributeTime {
			get {
				return this._get_lastTributeTime();
			}
		}
		
		
		protected double? _get_lastTributeTime() {
			return this._lastTributeTime;
		}
		
		protected int? _level;
		
		public event System.Action<int?> levelChanged;
		
		public int? level {
			get {
				return this._get_level();
			}
		}
		
		
		protected int? _get_level() {
			return this._level;
		}
		
		protected string _name;
		
		public event System.Action<string> nameChanged;
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		protected string _npcMapId;
		
		public event System.Action<string> npcMapIdChanged;
		
		public string npcMapId {
			get {
				return this._get_npcMapId();
			}
		}
		
		
		protected string _get_npcMapId() {
			return this._npcMapId;
		}
		
		protected string _playerClanId;
		
		public event System.Action<string> playerClanIdChanged;
		
		public string playerClanId {
			get {
				return this._get_playerClanId();
			}
		}
		
		
		protected string _get_playerClanId() {
			return this._playerClanId;
		}
		
		protected string _playerId;
		
		public event System.Action<string> playerIdChanged;
		
		public string playerId {
			get {
				return this._get_playerId();
			}
		}
		
		
		protected string _get_playerId() {
			return this._playerId;
		}
		
		protected string _playerMapId;
		
		public event System.Action<string> playerMapIdChanged;
		
		public string playerMapId {
			get {
				return this._get_playerMapId();
			}
		}
		
		
		protected string _get_playerMapId() {
			return this._playerMapId;
		}
		
		protected int? _takenCount;
		
		public event System.Action<int?> takenCountChanged;
		
		public int? takenCount {
			get {
				return this._get_takenCount();
			}
		}
		
		
		protected int? _get_takenCount() {
			return this._takenCount;
		}
		
		protected double? _takeoverTime;
		
		public event System.Action<double?> takeoverTimeChanged;
		
		public double? takeoverTime {
			get {
				return this._get_takeoverTime();
			}
		}
		
		
		protected double? _get_takeoverTime() {
			return this._takeoverTime;
		}
		
		/// <summary>
		/// One of three nullable time values on the cell; it is stored and notified the same way as
		/// lastTributeTime and takeoverTime.
		/// </summary>
		protected double? _time;
		
		public event System.Action<double?> timeChanged;
		
		public double? time {
			get {
				return this._get_time();
			}
		}
		
		
		protected double? _get_time() {
			return this._time;
		}
		
		
		/// <summary>
		/// Applies one change whose target is named by the top of the path stack. Returns true when
		/// the key is a field of this cell, and false with the stack unchanged otherwise. Example:
		/// a stack holding only "level" with value 5 sets _level to 5 and raises levelChanged(5). A
		/// stack with "battleReward" on top and one key beneath hands that remaining key to the
		/// reward.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				// Popping consumes the key this cell handles; the default branch pushes it back
				// before reporting failure.
				string key = path.Pop();
				// final is true when the popped key was the last one, meaning the value replaces
				// this field whole instead of addressing something inside it.
				bool final = path.Count == 0;
				switch (key){
					case "attackAttemptCounter":
					{
						if (final) {
							// A null value clears the field to null; any other value goes through
							// Runtime.toInt, e.g. 3 stores 3.
							this._attackAttemptCounter = (value == null) ? default(int?) : global::haxe.lang.Runtime.toInt(value);
							// The handler runs only when at least one is subscribed, and only
							// after the field is updated, so a handler reading
							// attackAttemptCounter sees the new value.
							if (this.attackAttemptCounterChanged != null) {
								this.attackAttemptCounterChanged(this._attackAttemptCounter);
							}
							
						}
						else {
							// A scalar field has nothing inside it, so a path that continues past
							// this key is rejected with an exception rather than ignored.
							throw new global::System.Exception("Invalid change dispatch: attackAttemptCounter");
						}
						
						break;
					}
					
					
					case "battleReward":
					{
						if (final) {
							// A whole-value change builds a fresh BattleRewardAtStake from the raw
							// value, and null clears it; anyone still holding the previous
							// instance will not see later forwarded changes.
							this._battleReward = ((value == null) ? default(BattleRewardAtStake) : new lanvetor.rambo.gameData.BattleRewardAtStake(value));
							if (this.battleRewardChanged != null) {
								this.battleRewardChanged(this._battleReward);
							}
							
						}
						else {
							// The remaining path goes to the existing reward, which pops the next
							// key itself; the boolean it returns is not used, and this method
							// still returns true.
							this.battleReward.Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "cellId":
					{
						if (final) {
							// Unlike the optional strings, cellId has no null branch, so the value
							// goes straight to Runtime.toString.
							this._cellId = haxe.lang.Runtime.toString(value);
							if (this.cellIdChanged != null) {
								this.cellIdChanged(this._cellId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: cellId");
						}
						
						break;
					}
					
					
					case "flagId":
					{
						if (final) {
							// Optional strings map null to null before converting, matching how an
							// absent field looks after construction.
							this._flagId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.flagIdChanged != null) {
								this.flagIdChanged(this._flagId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: flagId");
						}
						
						break;
					}
					
					
					case "lastTributeTime":
					{
						if (final) {
							// Nullable doubles follow the same rule as the nullable ints: null
							// clears the field, and anything else is converted.
							this._lastTributeTime = (value == null) ? default(double?) : global::haxe.lang.Runtime.toDouble(value);
							if (this.lastTributeTimeChanged != null) {
								this.lastTributeTimeChanged(this._lastTributeTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: lastTributeTime");
						}
						
						break;
					}
					
					
					case "level":
					{
						if (final) {
							this._level = (value == null) ? default(int?) : global::haxe.lang.Runtime.toInt(value);
							if (this.levelChanged != null) {
								this.levelChanged(this._level);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: level");
						}
						
						break;
					}
					
					
					case "name":
					{
						if (final) {
							this._name = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.nameChanged != null) {
								this.nameChanged(this._name);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: name");
						}
						
						break;
					}
					
					
					case "npcMapId":
					{
						if (final) {
							this._npcMapId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.npcMapIdChanged != null) {
								this.npcMapIdChanged(this._npcMapId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: npcMapId");
						}
						
						break;
					}
					
					
					case "playerClanId":
					{
						if (final) {
							this._playerClanId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.playerClanIdChanged != null) {
								this.playerClanIdChanged(this._playerClanId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: playerClanId");
						}
						
						break;
					}
					
					
					case "playerId":
					{
						if (final) {
							this._playerId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.playerIdChanged != null) {
								this.playerIdChanged(this._playerId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: playerId");
						}
						
						break;
					}
					
					
					case "playerMapId":
					{
						if (final) {
							this._playerMapId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.playerMapIdChanged != null) {
								this.playerMapIdChanged(this._playerMapId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: playerMapId");
						}
						
						break;
					}
					
					
					case "takenCount":
					{
						if (final) {
							this._takenCount = (value == null) ? default(int?) : global::haxe.lang.Runtime.toInt(value);
							if (this.takenCountChanged != null) {
								this.takenCountChanged(this._takenCount);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: takenCount");
						}
						
						break;
					}
					
					
					case "takeoverTime":
					{
						if (final) {
							this._takeoverTime = (value == null) ? default(double?) : global::haxe.lang.Runtime.toDouble(value);
							if (this.takeoverTimeChanged != null) {
								this.takeoverTimeChanged(this._takeoverTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: takeoverTime");
						}
						
						break;
					}
					
					
					case "time":
					{
						if (final) {
							this._time = (value == null) ? default(double?) : global::haxe.lang.Runtime.toDouble(value);
							if (this.timeChanged != null) {
								this.timeChanged(this._time);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: time");
						}
						
						break;
					}
					
					
					default:
					{
						// Restores the stack before returning false, so the caller gets back the
						// path exactly as it passed it and can route it elsewhere.
						path.Push(key);
						return false;
					}
					
				}
				
				// Reached after any matching case, including the forwarded battleReward case.
				return true;
			}
		}
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx_string_cache;
		
	}
}
