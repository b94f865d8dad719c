/*
 * Holds a set of optional condition settings read from a loosely typed object and keeps them
 * current from path-based change messages. Each class is built from a dynamic object. Every key
 * that is present is converted with the haxe runtime helpers into a nullable bool, nullable int,
 * string, string array or nested condition object, and every absent key leaves its field null.
 * Later changes arrive through Dispatch as a stack of field names plus a new value. The top name
 * picks the field, a deeper path is forwarded to the nested ConditionDef_captureCell,
 * ConditionDef_collectHeroTomb or ConditionDef_winBattle object, and each direct assignment raises
 * that field's Changed event. Within these classes only the constructors and Dispatch write the
 * fields, because every public property is read-only.
 */
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Each of the 25 condition keys has a protected backing field, a read-only property and a
	/// Changed event. Any combination of keys may be set at once. A null field means the key was
	/// absent when the object was built or was last dispatched with a null value.
	/// </summary>
	public class ConditionDef : global::elravan.clientapi.IDispatcher {
		
		/// <summary>
		/// Each event is raised only from Dispatch, right after its backing field is assigned, and
		/// it carries the value just stored. It is raised even when the new value equals the old
		/// one, and the constructor raises none of them.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.defData.ConditionDef_winBattle> winBattleChanged;
		
		public event global::System.Action<string> upgradeMapItemToChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> openChestChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> openCellChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> joinClanChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> haveRatingChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> getHeroesChanged;
		
		public event global::System.Action<string> gainReputationChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> gainRatingChanged;
		
		public event global::System.Action<string> gainHeroBoostConsumablesChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> finishMissionChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> finishClanWarChanged;
		
		public event global::System.Action<string> donateClanResourceChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> defendBaseChanged;
		
		public event global::System.Action<string> controlCellChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> completeResearchChanged;
		
		public event global::System.Action<string> completeMissionChanged;
		
		public event global::System.Action<string> collectResourceChanged;
		
		public event global::System.Action<global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb> collectHeroTombChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> collectContractRewardChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> clearObstacleChanged;
		
		public event global::System.Action<string> captureResourceChanged;
		
		public event global::System.Action<global::lanvetor.rambo.defData.ConditionDef_captureCell> captureCellChanged;
		
		public event global::System.Action<string[]> buildMapItemChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> boostHeroChanged;
		
		/// <summary>
		/// The nullable bool fields stay null when their key is missing, so null is kept apart from
		/// false and a reader can tell an unset flag from one explicitly set to false.
		/// </summary>
		protected global::System.Nullable<bool> _boostHero;
		
		/// <summary>
		/// Element order matches the source array. The property hands out this same array object.
		/// </summary>
		protected string[] _buildMapItem;
		
		/// <summary>
		/// Nested condition objects keep their own fields and events. Dispatching the key itself
		/// replaces the whole object, while a longer path changes the current object in place.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_captureCell _captureCell;
		
		protected string _captureResource;
		
		protected global::System.Nullable<bool> _clearObstacle;
		
		protected global::System.Nullable<bool> _collectContractReward;
		
		protected global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb _collectHeroTomb;
		
		protected string _collectResource;
		
		protected string _completeMission;
		
		protected global::System.Nullable<bool> _completeResearch;
		
		protected string _controlCell;
		
		protected global::System.Nullable<bool> _defendBase;
		
		protected string _donateClanResource;
		
		protected global::System.Nullable<bool> _finishClanWar;
		
		protected global::System.Nullable<bool> _finishMission;
		
		protected string _gainHeroBoostConsumables;
		
		protected global::System.Nullable<bool> _gainRating;
		
		protected string _gainReputation;
		
		protected global::System.Nullable<bool> _getHeroes;
		
		protected global::System.Nullable<bool> _haveRating;
		
		protected global::System.Nullable<bool> _joinClan;
		
		protected global::System.Nullable<bool> _openCell;
		
		protected global::System.Nullable<bool> _openChest;
		
		protected string _upgradeMapItemTo;
		
		protected global::lanvetor.rambo.defData.ConditionDef_winBattle _winBattle;
		
		/// <summary>
		/// Checks each known key with Reflect.hasField before calling getField, so a missing key
		/// leaves its field at the default null instead of being read. Keys that are not listed
		/// here are ignored. Unlike Dispatch, a present value is converted without first checking
		/// it for null.
		/// </summary>
		public ConditionDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "boostHero")) {
				// Runtime.toBool converts the dynamic value, and the result is wrapped as a
				// nullable bool.
				this._boostHero = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "boostHero", 176314557, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildMapItem")) {
				// The value is cast to haxe.root.Array, so a present buildMapItem key is expected
				// to hold an array.
				global::haxe.root.Array items = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "buildMapItem", 1024698433, true)) );
				// The copy runs from the last index down to zero. For a 3-item source, index takes
				// the values 3, 2 and 1 and fills result[2], result[1] and result[0], so the order
				// is preserved. An empty source gives a zero-length array, not null.
				int index = items.length;
				string[] result = new string[index];
				while ((index > 0)) {
					// Each element goes through Runtime.toString, so the stored list is always
					// typed as strings whatever the source elements were.
					string item = global::haxe.lang.Runtime.toString(items.__get(index - 1));
					result[index - 1] = item;
					--index;
				}
				// The field is assigned only after the whole copy, so it never holds a partly
				// filled array.
				this._buildMapItem = result;
			}
			
			if (global::haxe.root.Reflect.hasField(value, "captureCell")) {
				// A new ConditionDef_captureCell is built from the nested object, and that
				// constructor reads its own five keys by the same present-or-null rule.
				this._captureCell = new global::lanvetor.rambo.defData.ConditionDef_captureCell(((object) (global::haxe.lang.Runtime.getField(value, "captureCell", 1354881352, true)) ));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "captureResource")) {
				// String keys are stored through Runtime.toString rather than a direct cast.
				this._captureResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "captureResource", 1548803956, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clearObstacle")) {
				this._clearObstacle = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "clearObstacle", 1902308604, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "collectContractReward")) {
				this._collectContractReward = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "collectContractReward", 1306072939, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "collectHeroTomb")) {
				// The nested object reads only its fuse key.
				this._collectHeroTomb = new global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb(((object) (global::haxe.lang.Runtime.getField(value, "collectHeroTomb", 780754548, true)) ));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "collectResource")) {
				this._collectResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "collectResource", 1722775704, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completeMission")) {
				this._completeMission = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "completeMission", 1602379923, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completeResearch")) {
				this._completeResearch = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "completeResearch", 357886260, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "controlCell")) {
				this._controlCell = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "controlCell", 116206495, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "defendBase")) {
				this._defendBase = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "defendBase", 1134844519, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "donateClanResource")) {
				this._donateClanResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "donateClanResource", 997813971, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "finishClanWar")) {
				this._finishClanWar = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finishClanWar", 851632863, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "finishMission")) {
				this._finishMission = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finishMission", 1681465, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gainHeroBoostConsumables")) {
				this._gainHeroBoostConsumables = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "gainHeroBoostConsumables", 471995974, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gainRating")) {
				this._gainRating = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "gainRating", 259490300, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gainReputation")) {
				this._gainReputation = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "gainReputation", 2038241688, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "getHeroes")) {
				this._getHeroes = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "getHeroes", 77302814, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "haveRating")) {
				this._haveRating = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "haveRating", 1091606693, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "joinClan")) {
				this._joinClan = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "joinClan", 886703328, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "openCell")) {
				this._openCell = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "openCell", 1660485260, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "openChest")) {
				this._openChest = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "openChest", 953947799, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "upgradeMapItemTo")) {
				this._upgradeMapItemTo = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "upgradeMapItemTo", 1175768302, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "winBattle")) {
				// The nested object reads level, noLoss and player.
				this._winBattle = new global::lanvetor.rambo.defData.ConditionDef_winBattle(((object) (global::haxe.lang.Runtime.getField(value, "winBattle", 1821564532, true)) ));
			}
		}
		
		/// <summary>
		/// Applies one change message. The top of path is the field name at this level, and the
		/// entries below it name fields inside that field. For example, to set winBattle.level a
		/// caller pushes "level" and then "winBattle". Returns true when the top name is one of
		/// this class's keys and false otherwise. The stack is consumed while the change is routed,
		/// except when this level returns false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Pop removes the name for this level. An empty stack makes Pop throw
			// InvalidOperationException, so callers must pass at least one name.
			string field = path.Pop();
			// This is true when names remain below the popped one, which means the change targets
			// something inside this field rather than the field itself.
			bool isDynamicAccess = ( path.Count > 0 );
			{
				// A string switch compares names exactly and with case, so "BoostHero" does not
				// match "boostHero".
				switch (field) {
					case "boostHero":
					{
						{
							// With no deeper names, the message replaces the field itself.
							if ( ! (isDynamicAccess) ) {
								// A null value clears the field back to the unset state. Any other
								// value is converted with Runtime.toBool.
								this._boostHero = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								// The handler runs only when something has subscribed, and it
								// receives the value just stored, so reading the property inside
								// the handler gives the same value.
								if (( this.boostHeroChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.boostHeroChanged(this._boostHero);
								}
								
							}
							else {
								// A bool field has nothing inside it, so a longer path such as
								// boostHero.x is rejected with an exception instead of being
								// ignored.
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// The new list replaces the old one completely. Items are not merged or
					// appended.
					case "buildMapItem":
					{
						{
							if ( ! (isDynamicAccess) ) {
								string[] items = default(string[]);
								// A null value clears the list. An empty source array gives an
								// empty list instead.
								if (( value == default(object) )) {
									items = default(string[]);
								}
								else {
									// A non-null value is treated as a haxe Array and copied back
									// to front, in the same way as the constructor, so the order
									// is kept.
									global::haxe.root.Array source = ((global::haxe.root.Array) (value) );
									int index = source.length;
									string[] converted = new string[index];
									while ((index > 0)) {
										converted[index - 1] = global::haxe.lang.Runtime.toString(source.__get(index - 1));
										--index;
									}
									items = converted;
								}
								// Subscribers to buildMapItemChanged receive the new array object,
								// which is the same object the property returns.
								this._buildMapItem = items;
								if (( this.buildMapItemChanged != default(global::System.Action<string[]>) )) {
									this.buildMapItemChanged(this._buildMapItem);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// One of three keys whose value is a nested object. For these keys, longer
					// paths are forwarded instead of rejected.
					case "captureCell":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// Replacing captureCell builds a new nested object. Handlers
								// attached to the previous instance's events stop receiving
								// changes and must be attached again to the new instance.
								this._captureCell = ( value == default(object) ? ((global::lanvetor.rambo.defData.ConditionDef_captureCell) (default(global::lanvetor.rambo.defData.ConditionDef_captureCell))) : ((global::lanvetor.rambo.defData.ConditionDef_captureCell) (new global::lanvetor.rambo.defData.ConditionDef_captureCell(((object) (value) ))) ) );
								if (( this.captureCellChanged != default(global::System.Action<global::lanvetor.rambo.defData.ConditionDef_captureCell>) )) {
									this.captureCellChanged(this._captureCell);
								}
								
							}
							else {
								// A longer path such as captureCell.id is handed to the current
								// nested object, which pops its own name. This requires
								// captureCell to already hold an object. captureCellChanged is not
								// raised, only the nested object's own event. The nested result is
								// not passed on, so this method still returns true.
								this.captureCell.Dispatch(path, value);
							}
							
							break;
						}
						
					}
					
					
					case "captureResource":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// Like the other string keys, a null value clears the field and
								// any other value is stored through Runtime.toString.
								this._captureResource = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.captureResourceChanged != default(global::System.Action<string>) )) {
									this.captureResourceChanged(this._captureResource);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "clearObstacle":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// A value of null gives null here, never false, so clearing and
								// setting to false stay different states.
								this._clearObstacle = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.clearObstacleChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.clearObstacleChanged(this._clearObstacle);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "collectContractReward":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._collectContractReward = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.collectContractRewardChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.collectContractRewardChanged(this._collectContractReward);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// The second nested-object key, with the same replace-or-forward rule as
					// captureCell.
					case "collectHeroTomb":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// A null value removes the nested object. The property then
								// returns null, so callers must check it before reading fuse.
								this._collectHeroTomb = ( value == default(object) ? ((global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb) (default(global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb))) : ((global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb) (new global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb(((object) (value) ))) ) );
								if (( this.collectHeroTombChanged != default(global::System.Action<global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb>) )) {
									this.collectHeroTombChanged(this._collectHeroTomb);
								}
								
							}
							else {
								// For example, the path collectHeroTomb.fuse with the value 3
								// reaches the nested Dispatch, which pops "fuse", finds no more
								// names and stores 3 through Runtime.toInt.
								this.collectHeroTomb.Dispatch(path, value);
							}
							
							break;
						}
						
					}
					
					
					case "collectResource":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._collectResource = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.collectResourceChanged != default(global::System.Action<string>) )) {
									this.collectResourceChanged(this._collectResource);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "completeMission":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._completeMission = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.completeMissionChanged != default(global::System.Action<string>) )) {
									this.completeMissionChanged(this._completeMission);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "completeResearch":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._completeResearch = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.completeResearchChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.completeResearchChanged(this._completeResearch);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// controlCell is a plain string, unlike captureCell, so any path below it is
					// rejected.
					case "controlCell":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._controlCell = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.controlCellChanged != default(global::System.Action<string>) )) {
									this.controlCellChanged(this._controlCell);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "defendBase":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._defendBase = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.defendBaseChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.defendBaseChanged(this._defendBase);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// donateClanResource is stored as text. Any further parsing of it is left to
					// the readers of the property.
					case "donateClanResource":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._donateClanResource = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.donateClanResourceChanged != default(global::System.Action<string>) )) {
									this.donateClanResourceChanged(this._donateClanResource);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "finishClanWar":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._finishClanWar = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.finishClanWarChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.finishClanWarChanged(this._finishClanWar);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "finishMission":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._finishMission = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.finishMissionChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.finishMissionChanged(this._finishMission);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "gainHeroBoostConsumables":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._gainHeroBoostConsumables = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.gainHeroBoostConsumablesChanged != default(global::System.Action<string>) )) {
									this.gainHeroBoostConsumablesChanged(this._gainHeroBoostConsumables);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "gainRating":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._gainRating = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.gainRatingChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.gainRatingChanged(this._gainRating);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "gainReputation":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._gainReputation = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.gainReputationChanged != default(global::System.Action<string>) )) {
									this.gainReputationChanged(this._gainReputation);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "getHeroes":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._getHeroes = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.getHeroesChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.getHeroesChanged(this._getHeroes);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "haveRating":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._haveRating = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.haveRatingChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.haveRatingChanged(this._haveRating);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "joinClan":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._joinClan = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.joinClanChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.joinClanChanged(this._joinClan);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "openCell":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._openCell = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.openCellChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.openCellChanged(this._openCell);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "openChest":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._openChest = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.openChestChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.openChestChanged(this._openChest);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "upgradeMapItemTo":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._upgradeMapItemTo = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.upgradeMapItemToChanged != default(global::System.Action<string>) )) {
									this.upgradeMapItemToChanged(this._upgradeMapItemTo);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// The third nested-object key, following the same rules as captureCell.
					case "winBattle":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// Replacing the key builds a new ConditionDef_winBattle from
								// value. A later winBattle.level change then reaches only this new
								// instance.
								this._winBattle = ( value == default(object) ? ((global::lanvetor.rambo.defData.ConditionDef_winBattle) (default(global::lanvetor.rambo.defData.ConditionDef_winBattle))) : ((global::lanvetor.rambo.defData.ConditionDef_winBattle) (new global::lanvetor.rambo.defData.ConditionDef_winBattle(((object) (value) ))) ) );
								if (( this.winBattleChanged != default(global::System.Action<global::lanvetor.rambo.defData.ConditionDef_winBattle>) )) {
									this.winBattleChanged(this._winBattle);
								}
								
							}
							else {
								// Forwards the remaining names. winBattleChanged is not raised for
								// changes made inside the nested object.
								this.winBattle.Dispatch(path, value);
							}
							
							break;
						}
						
					}
					
					
					// Reached for any name that is not one of the 25 keys, including names that
					// differ only in case.
					default:
					{
						// Pushing the name back restores the stack exactly as it was received, so
						// the same path can then be offered to another dispatcher.
						path.Push(field);
						return false;
					}
					
				}
				
				// Reached after any handled case, including a change forwarded to a nested object.
				return true;
			}
		}
		
		/// <summary>
		/// Read-only view of the nested win-battle condition. It is null when the key was absent or
		/// was dispatched as null.
		/// </summary>
		public global::lanvetor.rambo.defData.ConditionDef_winBattle winBattle {
			get {
				return this._get_winBattle();
			}
		}
		
		
		/// <summary>
		/// Each property reads through a protected getter like this one. The getters are not
		/// virtual, so a subclass cannot change what the properties return by overriding them.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_winBattle _get_winBattle() {
			return this._winBattle;
		}
		
		
		public string upgradeMapItemTo {
			get {
				return this._get_upgradeMapItemTo();
			}
		}
		
		
		protected string _get_upgradeMapItemTo() {
			return this._upgradeMapItemTo;
		}
		
		
		/// <summary>
		/// Returns null, true or false. Null means the key was never supplied or was cleared by a
		/// dispatch.
		/// </summary>
		public global::System.Nullable<bool> openChest {
			get {
				return this._get_openChest();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_openChest() {
			return this._openChest;
		}
		
		
		public global::System.Nullable<bool> openCell {
			get {
				return this._get_openCell();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_openCell() {
			return this._openCell;
		}
		
		
		public global::System.Nullable<bool> joinClan {
			get {
				return this._get_joinClan();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_joinClan() {
			return this._joinClan;
		}
		
		
		public global::System.Nullable<bool> haveRating {
			get {
				return this._get_haveRating();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_haveRating() {
			return this._haveRating;
		}
		
		
		public global::System.Nullable<bool> getHeroes {
			get {
				return this._get_getHeroes();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_getHeroes() {
			return this._getHeroes;
		}
		
		
		/// <summary>
		/// Holds the string as it was stored by Runtime.toString, or null.
		/// </summary>
		public string gainReputation {
			get {
				return this._get_gainReputation();
			}
		}
		
		
		protected string _get_gainReputation() {
			return this._gainReputation;
		}
		
		
		public global::System.Nullable<bool> gainRating {
			get {
				return this._get_gainRating();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_gainRating() {
			return this._gainRating;
		}
		
		
		public string gainHeroBoostConsumables {
			get {
				return this._get_gainHeroBoostConsumables();
			}
		}
		
		
		protected string _get_gainHeroBoostConsumables() {
			return this._gainHeroBoostConsumables;
		}
		
		
		public global::System.Nullable<bool> finishMission {
			get {
				return this._get_finishMission();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_finishMission() {
			return this._finishMission;
		}
		
		
		public global::System.Nullable<bool> finishClanWar {
			get {
				return this._get_finishClanWar();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_finishClanWar() {
			return this._finishClanWar;
		}
		
		
		public string donateClanResource {
			get {
				return this._get_donateClanResource();
			}
		}
		
		
		protected string _get_donateClanResource() {
			return this._donateClanResource;
		}
		
		
		public global::System.Nullable<bool> defendBase {
			get {
				return this._get_defendBase();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_defendBase() {
			return this._defendBase;
		}
		
		
		public string controlCell {
			get {
				return this._get_controlCell();
			}
		}
		
		
		protected string _get_controlCell() {
			return this._controlCell;
		}
		
		
		public global::System.Nullable<bool> completeResearch {
			get {
				return this._get_completeResearch();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_completeResearch() {
			return this._completeResearch;
		}
		
		
		public string completeMission {
			get {
				return this._get_completeMission();
			}
		}
		
		
		protected string _get_completeMission() {
			return this._completeMission;
		}
		
		
		public string collectResource {
			get {
				return this._get_collectResource();
			}
		}
		
		
		protected string _get_collectResource() {
			return this._collectResource;
		}
		
		
		/// <summary>
		/// Null until the key is supplied. A non-null instance is the target of every longer
		/// collectHeroTomb path.
		/// </summary>
		public global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb collectHeroTomb {
			get {
				return this._get_collectHeroTomb();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb _get_collectHeroTomb() {
			return this._collectHeroTomb;
		}
		
		
		public global::System.Nullable<bool> collectContractReward {
			get {
				return this._get_collectContractReward();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_collectContractReward() {
			return this._collectContractReward;
		}
		
		
		public global::System.Nullable<bool> clearObstacle {
			get {
				return this._get_clearObstacle();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_clearObstacle() {
			return this._clearObstacle;
		}
		
		
		public string captureResource {
			get {
				return this._get_captureResource();
			}
		}
		
		
		protected string _get_captureResource() {
			return this._captureResource;
		}
		
		
		/// <summary>
		/// Subscribing to this object's own events tracks changes made inside it, while
		/// captureCellChanged tracks only replacement of the whole object.
		/// </summary>
		public global::lanvetor.rambo.defData.ConditionDef_captureCell captureCell {
			get {
				return this._get_captureCell();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ConditionDef_captureCell _get_captureCell() {
			return this._captureCell;
		}
		
		
		/// <summary>
		/// Returns the stored array itself, not a copy, so writing into it changes this object's
		/// state without raising buildMapItemChanged.
		/// </summary>
		public string[] buildMapItem {
			get {
				return this._get_buildMapItem();
			}
		}
		
		
		protected string[] _get_buildMapItem() {
			return this._buildMapItem;
		}
		
		
		/// <summary>
		/// Null, true or false, following the same unset-versus-false rule as the other flags.
		/// </summary>
		public global::System.Nullable<bool> boostHero {
			get {
				return this._get_boostHero();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_boostHero() {
			return this._boostHero;
		}
		
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Nested condition under the captureCell key, with five optional keys. It uses the same
	/// construction and Dispatch rules as ConditionDef but has no nested objects of its own, so any
	/// path that goes deeper than one of its keys throws.
	/// </summary>
	public class ConditionDef_captureCell : global::elravan.clientapi.IDispatcher {
		
		public event global::System.Action<string> useUnitDefIdChanged;
		
		public event global::System.Action<string> typeChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> playerChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> noHeroLossChanged;
		
		public event global::System.Action<string> idChanged;
		
		protected string _id;
		
		protected global::System.Nullable<bool> _noHeroLoss;
		
		protected global::System.Nullable<bool> _player;
		
		protected string _type;
		
		protected string _useUnitDefId;
		
		/// <summary>
		/// Called by ConditionDef both when it is built and when captureCell is replaced. Each
		/// present key is converted, and each absent key stays null.
		/// </summary>
		public ConditionDef_captureCell(object value) {
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "noHeroLoss")) {
				this._noHeroLoss = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "noHeroLoss", 1166956638, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "player")) {
				this._player = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "player", 934865761, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "type")) {
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "useUnitDefId")) {
				this._useUnitDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "useUnitDefId", 1168158357, true));
			}
		}
		
		/// <summary>
		/// Receives the stack after ConditionDef has popped "captureCell", so for the path
		/// captureCell.type the top here is "type". For any other name it pushes the name back and
		/// returns false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string field = path.Pop();
			bool isDynamicAccess = ( path.Count > 0 );
			{
				switch (field) {
					case "id":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// id is stored as a string through Runtime.toString, and a null
								// value clears it.
								this._id = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.idChanged != default(global::System.Action<string>) )) {
									this.idChanged(this._id);
								}
								
							}
							else {
								// A deeper path such as id.x cannot be applied to a string and is
								// refused.
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "noHeroLoss":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// A null value clears the flag instead of turning it into false.
								this._noHeroLoss = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.noHeroLossChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.noHeroLossChanged(this._noHeroLoss);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// ConditionDef_winBattle also has a player flag. The two are separate fields
					// with separate events.
					case "player":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._player = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.playerChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.playerChanged(this._player);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "type":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// type is kept as text and is not checked against any fixed list
								// of values.
								this._type = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.typeChanged != default(global::System.Action<string>) )) {
									this.typeChanged(this._type);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "useUnitDefId":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._useUnitDefId = ( value == default(object) ? ((string) (default(string))) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
								if (( this.useUnitDefIdChanged != default(global::System.Action<string>) )) {
									this.useUnitDefIdChanged(this._useUnitDefId);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// Any name outside id, noHeroLoss, player, type and useUnitDefId is handed
					// back to the caller unchanged.
					default:
					{
						path.Push(field);
						return false;
					}
					
				}
				
				// Returned only after one of the five keys was assigned and its event checked.
				return true;
			}
		}
		
		/// <summary>
		/// Null unless the key was supplied or dispatched with a non-null value.
		/// </summary>
		public string useUnitDefId {
			get {
				return this._get_useUnitDefId();
			}
		}
		
		
		protected string _get_useUnitDefId() {
			return this._useUnitDefId;
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		protected string _get_type() {
			return this._type;
		}
		
		
		public global::System.Nullable<bool> player {
			get {
				return this._get_player();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_player() {
			return this._player;
		}
		
		
		public global::System.Nullable<bool> noHeroLoss {
			get {
				return this._get_noHeroLoss();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_noHeroLoss() {
			return this._noHeroLoss;
		}
		
		
		/// <summary>
		/// Holds the id string as stored, or null.
		/// </summary>
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Nested condition with a single optional integer key, fuse. Because there is only one key,
	/// Dispatch uses one string comparison instead of a switch, but it keeps the same return value
	/// and stack rules.
	/// </summary>
	public class ConditionDef_collectHeroTomb : global::elravan.clientapi.IDispatcher {
		
		public event global::System.Action<global::System.Nullable<int>> fuseChanged;
		
		protected global::System.Nullable<int> _fuse;
		
		/// <summary>
		/// Runtime.toInt converts a present value, and the result is stored as a nullable int. An
		/// absent key leaves fuse null rather than zero.
		/// </summary>
		public ConditionDef_collectHeroTomb(object value) {
			if (global::haxe.root.Reflect.hasField(value, "fuse")) {
				this._fuse = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "fuse", 1136979873, true))) );
			}
		}
		
		/// <summary>
		/// Receives the stack after the parent has popped "collectHeroTomb". Returns true only for
		/// the name fuse.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string field = path.Pop();
			bool isDynamicAccess = ( path.Count > 0 );
			// string.Equals on two strings compares them ordinally and with case, just as the
			// switch statements elsewhere do.
			if (string.Equals(field, "fuse")) {
				if ( ! (isDynamicAccess) ) {
					// A null value clears fuse. A value such as 5 is stored as 5 and passed to
					// fuseChanged.
					this._fuse = ((global::System.Nullable<int>) (value == default(object) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)))) );
					if (( this.fuseChanged != default(global::System.Action<global::System.Nullable<int>>) )) {
						this.fuseChanged(this._fuse);
					}
					
				}
				else {
					// fuse is an integer with nothing inside it, so any deeper path is refused.
					throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
				}
				
			}
			else {
				// The name is restored so the caller sees the stack as it passed it.
				path.Push(field);
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Null unless a fuse value was supplied. Zero is a real stored value, not a sign that the
		/// key is absent.
		/// </summary>
		public global::System.Nullable<int> fuse {
			get {
				return this._get_fuse();
			}
		}
		
		
		protected global::System.Nullable<int> _get_fuse() {
			return this._fuse;
		}
		
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Nested condition with an integer level and two flags, noLoss and player. It follows the same
	/// rules as ConditionDef_captureCell.
	/// </summary>
	public class ConditionDef_winBattle : global::elravan.clientapi.IDispatcher {
		
		public event global::System.Action<global::System.Nullable<bool>> playerChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> noLossChanged;
		
		public event global::System.Action<global::System.Nullable<int>> levelChanged;
		
		protected global::System.Nullable<int> _level;
		
		protected global::System.Nullable<bool> _noLoss;
		
		protected global::System.Nullable<bool> _player;
		
		/// <summary>
		/// Each key is read only when present. level goes through Runtime.toInt, and the two flags
		/// go through Runtime.toBool.
		/// </summary>
		public ConditionDef_winBattle(object value) {
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "noLoss")) {
				this._noLoss = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "noLoss", 390916804, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "player")) {
				this._player = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "player", 934865761, true))) );
			}
		}
		
		/// <summary>
		/// For the path winBattle.noLoss with the value true, ConditionDef pops "winBattle", and
		/// this method pops "noLoss", finds the stack empty, stores true and raises noLossChanged.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string field = path.Pop();
			bool isDynamicAccess = ( path.Count > 0 );
			{
				switch (field) {
					case "level":
					{
						{
							if ( ! (isDynamicAccess) ) {
								// level goes through Runtime.toInt, and a null value clears it
								// instead of storing 0.
								this._level = ((global::System.Nullable<int>) (value == default(object) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)))) );
								if (( this.levelChanged != default(global::System.Action<global::System.Nullable<int>>) )) {
									this.levelChanged(this._level);
								}
								
							}
							else {
								// A path deeper than level is refused, because level has no fields
								// of its own.
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "noLoss":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._noLoss = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.noLossChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.noLossChanged(this._noLoss);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					case "player":
					{
						{
							if ( ! (isDynamicAccess) ) {
								this._player = ((global::System.Nullable<bool>) (value == default(object) ? (default(global::System.Nullable<bool>)) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)))) );
								if (( this.playerChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
									this.playerChanged(this._player);
								}
								
							}
							else {
								throw new global::System.Exception(( ( "Invalid change dispatch: " + field ) + "" ));
							}
							
							break;
						}
						
					}
					
					
					// Unknown names return false with the stack restored, as in the other
					// dispatchers.
					default:
					{
						path.Push(field);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
		/// <summary>
		/// Null when no level was given, otherwise the converted integer.
		/// </summary>
		public global::System.Nullable<int> level {
			get {
				return this._get_level();
			}
		}
		
		
		protected global::System.Nullable<int> _get_level() {
			return this._level;
		}
		
		
		/// <summary>
		/// Null, true or false. Null means the key was never supplied or was cleared.
		/// </summary>
		public global::System.Nullable<bool> noLoss {
			get {
				return this._get_noLoss();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_noLoss() {
			return this._noLoss;
		}
		
		
		/// <summary>
		/// This flag is separate from ConditionDef_captureCell.player even though the names match.
		/// </summary>
		public global::System.Nullable<bool> player {
			get {
				return this._get_player();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_player() {
			return this._player;
		}
		
		
	}
}
