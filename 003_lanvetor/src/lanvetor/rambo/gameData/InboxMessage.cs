/*
 * Holds one inbox message read from a dynamic Haxe object and keeps it up to date through
 * path-based change dispatch. The constructor copies each key into a protected backing field. It
 * reads required keys directly and reads optional keys only when the object has them. The public
 * properties read those fields back through protected _get_ methods. Dispatch pops the next path
 * segment and, when the path ends there, replaces the matching field and raises its Changed event.
 * When more segments follow for reward, it passes them on to the nested InboxReward. Unknown names
 * are pushed back and reported with false, so the caller can offer the path elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.gameData;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	public class InboxMessage : elravan.clientapi.IDispatcher {
		/// <summary>
		/// Expects value to expose description, duration, id, localeUrl and time. Every other key
		/// is read only when Reflect.hasField finds it, so a missing optional key leaves its field
		/// null.
		/// </summary>
		public InboxMessage(object value) {
			{
				this._description = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "description", 1595738364, true));
				// getField_f reads the key as a double, which is why duration and time are stored
				// as double rather than converted afterwards.
				this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
				// An absent iconUrl stays null rather than becoming a string. The same rule
				// applies to platform, type, typeValueId, versionEnd and versionStart below.
				if (global::haxe.root.Reflect.hasField(value, "iconUrl")) {
					this._iconUrl = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "iconUrl", 1444097398, true));
				}
				
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
				this._localeUrl = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "localeUrl", 443337461, true));
				if (global::haxe.root.Reflect.hasField(value, "platform")) {
					this._platform = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "platform", 1744417459, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "reward")) {
					// The raw reward object is handed to InboxReward, which parses chests, heroes
					// and resources itself. Without the key, reward stays null.
					this._reward = new global::lanvetor.rambo.gameData.InboxReward(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "showForced")) {
					// showForced is a nullable bool, so a missing key stays null and is kept
					// distinct from an explicit false. viewed follows the same rule.
					this._showForced = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "showForced", 1727766774, true))) );
				}
				
				this._time = global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true);
				this._title = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "title", 272307608, true));
				if (global::haxe.root.Reflect.hasField(value, "type")) {
					this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "typeValueId")) {
					this._typeValueId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "typeValueId", 1614650898, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "versionEnd")) {
					this._versionEnd = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "versionEnd", 805983139, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "versionStart")) {
					this._versionStart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "versionStart", 429016618, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "viewed")) {
					this._viewed = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "viewed", 1716301316, true))) );
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each Changed event fires from Dispatch only, after the backing field is already
		/// replaced, so a handler that reads the property sees the new value. Construction raises
		/// none of them.
		/// </summary>
		public event global::System.Action<string> descriptionChanged;
		
		
		public event global::System.Action<double> durationChanged;
		
		
		public event global::System.Action<string> iconUrlChanged;
		
		
		public event global::System.Action<string> idChanged;
		
		
		public event global::System.Action<string> localeUrlChanged;
		
		
		public event global::System.Action<string> platformChanged;
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.InboxReward> rewardChanged;
		
		
		public event global::System.Action<global::System.Nullable<bool>> showForcedChanged;
		
		
		public event global::System.Action<double> timeChanged;
		
		
		public event global::System.Action<string> titleChanged;
		
		
		public event global::System.Action<string> typeChanged;
		
		
		public event global::System.Action<string> typeValueIdChanged;
		
		
		public event global::System.Action<string> versionEndChanged;
		
		
		public event global::System.Action<string> versionStartChanged;
		
		
		public event global::System.Action<global::System.Nullable<bool>> viewedChanged;
		
		
		/// <summary>
		/// Properties are read-only; outside code can change state only through Dispatch.
		/// </summary>
		public string description {
			get {
				return this._get_description();
			}
		}
		
		
		public double duration {
			get {
				return this._get_duration();
			}
		}
		
		
		public string iconUrl {
			get {
				return this._get_iconUrl();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		public string localeUrl {
			get {
				return this._get_localeUrl();
			}
		}
		
		
		public string platform {
			get {
				return this._get_platform();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.InboxReward reward {
			get {
				return this._get_reward();
			}
		}
		
		
		public global::System.Nullable<bool> showForced {
			get {
				return this._get_showForced();
			}
		}
		
		
		public double time {
			get {
				return this._get_time();
			}
		}
		
		
		public string title {
			get {
				return this._get_title();
			}
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public string typeValueId {
			get {
				return this._get_typeValueId();
			}
		}
		
		
		public string versionEnd {
			get {
				return this._get_versionEnd();
			}
		}
		
		
		public string versionStart {
			get {
				return this._get_versionStart();
			}
		}
		
		
		public global::System.Nullable<bool> viewed {
			get {
				return this._get_viewed();
			}
		}
		
		
		/// <summary>
		/// Backing fields are protected so a subclass can override Dispatch and still write them
		/// directly.
		/// </summary>
		protected string _description;
		
		
		protected double _duration;
		
		
		protected string _iconUrl;
		
		
		protected string _id;
		
		
		protected string _localeUrl;
		
		
		protected string _platform;
		
		
		protected global::lanvetor.rambo.gameData.InboxReward _reward;
		
		
		protected global::System.Nullable<bool> _showForced;
		
		
		protected double _time;
		
		
		protected string _title;
		
		
		protected string _type;
		
		
		protected string _typeValueId;
		
		
		protected string _versionEnd;
		
		
		protected string _versionStart;
		
		
		protected global::System.Nullable<bool> _viewed;
		
		
		protected string _get_description() {
			return this._description;
		}
		
		
		protected double _get_duration() {
			return this._duration;
		}
		
		
		protected string _get_iconUrl() {
			return this._iconUrl;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
		protected string _get_localeUrl() {
			return this._localeUrl;
		}
		
		
		protected string _get_platform() {
			return this._platform;
		}
		
		
		protected global::lanvetor.rambo.gameData.InboxReward _get_reward() {
			return this._reward;
		}
		
		
		protected global::System.Nullable<bool> _get_showForced() {
			return this._showForced;
		}
		
		
		protected double _get_time() {
			return this._time;
		}
		
		
		protected string _get_title() {
			return this._title;
		}
		
		
		protected string _get_type() {
			return this._type;
		}
		
		
		protected string _get_typeValueId() {
			return this._typeValueId;
		}
		
		
		protected string _get_versionEnd() {
			return this._versionEnd;
		}
		
		
		protected string _get_versionStart() {
			return this._versionStart;
		}
		
		
		protected global::System.Nullable<bool> _get_viewed() {
			return this._viewed;
		}
		
		
		/// <summary>
		/// Consumes one segment from the top of path. For example, with a path of only "title", Pop
		/// leaves Count at 0, so title is replaced from value and titleChanged fires. With "reward"
		/// on top and "chests" beneath, Pop leaves Count at 1, and the reward object is asked to
		/// handle "chests". Returns true when the segment was handled here.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			{
				string fieldName = path.Pop();
				// Despite its name, isLast is true when segments remain after the pop, meaning the
				// change targets something inside this field rather than the field itself.
				bool isLast = path.Count > 0;
				switch (fieldName) {
					case "description":
					{
						// Each field case runs the same order: convert value, store it, then
						// invoke the event only if handlers are attached.
						if (!isLast) {
							// Required string fields go straight through Runtime.toString with no
							// null branch, unlike the optional fields further down.
							string v = global::haxe.lang.Runtime.toString(value);
							this._description = v;
							if (this.descriptionChanged != null) {
								this.descriptionChanged(this._description);
							}
							
							
						}
						 else {
							// Only reward has children, so a deeper path under any scalar field is
							// rejected with an exception instead of returning false.
							throw new global::System.Exception("Invalid change dispatch: description");
						}
						
						break;
					}
					
					
					case "duration":
					{
						if (!isLast) {
							double v1 = global::haxe.lang.Runtime.toDouble(value);
							this._duration = v1;
							if (this.durationChanged != null) {
								this.durationChanged(this._duration);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: duration");
						}
						
						break;
					}
					
					
					case "iconUrl":
					{
						if (!isLast) {
							// Optional string fields map a null value to null explicitly, so
							// clearing the field on the server clears it here too.
							string v2 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._iconUrl = v2;
							if (this.iconUrlChanged != null) {
								this.iconUrlChanged(this._iconUrl);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: iconUrl");
						}
						
						break;
					}
					
					
					case "id":
					{
						if (!isLast) {
							string v3 = global::haxe.lang.Runtime.toString(value);
							this._id = v3;
							if (this.idChanged != null) {
								this.idChanged(this._id);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: id");
						}
						
						break;
					}
					
					
					case "localeUrl":
					{
						if (!isLast) {
							string v4 = global::haxe.lang.Runtime.toString(value);
							this._localeUrl = v4;
							if (this.localeUrlChanged != null) {
								this.localeUrlChanged(this._localeUrl);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: localeUrl");
						}
						
						break;
					}
					
					
					case "platform":
					{
						if (!isLast) {
							string v5 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._platform = v5;
							if (this.platformChanged != null) {
								this.platformChanged(this._platform);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: platform");
						}
						
						break;
					}
					
					
					case "reward":
					{
						if (!isLast) {
							// A null value clears the reward. Any other value builds a fresh
							// InboxReward, replacing the old object rather than updating it, so
							// handlers attached to the old reward stop receiving its changes.
							global::lanvetor.rambo.gameData.InboxReward v6 = (value == null) ? ((global::lanvetor.rambo.gameData.InboxReward) (null) ) : new global::lanvetor.rambo.gameData.InboxReward(value);
							this._reward = v6;
							if (this.rewardChanged != null) {
								this.rewardChanged(this._reward);
							}
							
							
						}
						 else {
							// Passes the remaining path and the same value to the existing reward.
							// This needs reward to be non-null. The nested Dispatch result is not
							// checked here, and this method still returns true.
							this.reward.Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "showForced":
					{
						if (!isLast) {
							// A null value resets showForced to no value (null) rather than false.
							global::System.Nullable<bool> v7 = (value == null) ? ((global::System.Nullable<bool>) (default(global::System.Nullable<bool>)) ) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
							this._showForced = v7;
							if (this.showForcedChanged != null) {
								this.showForcedChanged(this._showForced);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: showForced");
						}
						
						break;
					}
					
					
					case "time":
					{
						if (!isLast) {
							double v8 = global::haxe.lang.Runtime.toDouble(value);
							this._time = v8;
							if (this.timeChanged != null) {
								this.timeChanged(this._time);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: time");
						}
						
						break;
					}
					
					
					case "title":
					{
						if (!isLast) {
							string v9 = global::haxe.lang.Runtime.toString(value);
							this._title = v9;
							if (this.titleChanged != null) {
								this.titleChanged(this._title);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: title");
						}
						
						break;
					}
					
					
					case "type":
					{
						if (!isLast) {
							string v10 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._type = v10;
							if (this.typeChanged != null) {
								this.typeChanged(this._type);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: type");
						}
						
						break;
					}
					
					
					case "typeValueId":
					{
						if (!isLast) {
							string v11 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._typeValueId = v11;
							if (this.typeValueIdChanged != null) {
								this.typeValueIdChanged(this._typeValueId);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: typeValueId");
						}
						
						break;
					}
					
					
					case "versionEnd":
					{
						if (!isLast) {
							string v12 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._versionEnd = v12;
							if (this.versionEndChanged != null) {
								this.versionEndChanged(this._versionEnd);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: versionEnd");
						}
						
						break;
					}
					
					
					case "versionStart":
					{
						if (!isLast) {
							string v13 = (value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value);
							this._versionStart = v13;
							if (this.versionStartChanged != null) {
								this.versionStartChanged(this._versionStart);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: versionStart");
						}
						
						break;
					}
					
					
					case "viewed":
					{
						if (!isLast) {
							global::System.Nullable<bool> v14 = (value == null) ? ((global::System.Nullable<bool>) (default(global::System.Nullable<bool>)) ) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
							this._viewed = v14;
							if (this.viewedChanged != null) {
								this.viewedChanged(this._viewed);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: viewed");
						}
						
						break;
					}
					
					
					// Pushing the name back restores path to the state it was in on entry, so a
					// caller that gets false can offer the same path to another dispatcher.
					default:
					{
						path.Push(fieldName);
						return false;
					}
					
				}
				
			}
			
			return true;
		}
		
	}
}
