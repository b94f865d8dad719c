/*
 * Holds one battle report as protected fields that are filled once from a loosely typed object and
 * then updated one field at a time through Dispatch. The constructor reads each key through the
 * Haxe runtime. Keys guarded by a hasField check may be absent, and their fields then stay null;
 * the other keys are read unconditionally. Nested parts become DispatchingDictionary,
 * BattleRewardAtStake, ClanWarInfoData and SquadReport objects. Dispatch pops a property name from
 * a path stack. It then either replaces that field and raises its matching Changed event, or
 * forwards the rest of the path to the nested object. Outside code reads the data through
 * read-only properties backed by the protected _get_ methods.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Implementing IDispatcher lets a parent forward change paths into this report. Dispatch is
	/// the only member that changes state after construction, because none of the properties has a
	/// setter.
	/// </summary>
	public class BattleReport : elravan.clientapi.IDispatcher {
		/// <summary>
		///	Полученные ресурсы
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>> _achieveResources;
		/// <summary>
		/// Null unless the source carries aggressorClanId. Dispatch also accepts null for it.
		/// </summary>
		protected string _aggressorClanId;
		/// <summary>
		/// Null when the key is absent. Its value is converted with Runtime.toInt.
		/// </summary>
		protected Nullable<int> _aggressorExp;
		/// <summary>
		/// Read without a hasField check, so the constructor expects every source object to carry
		/// aggressorId.
		/// </summary>
		protected string _aggressorId;
		/// <summary>
		/// Required at construction. getField_f returns a double and the explicit cast truncates it
		/// toward zero, so 7.8 is stored as 7.
		/// </summary>
		protected int _aggressorLevel;
		/// <summary>
		///	Для отображения аватарки оппонента, поля согласно логике (юнит, здание базы, запущенного задачей)
		/// </summary>
		protected Nullable<int> _aggressorLogo;
		/// <summary>
		/// Required at construction, like aggressorId and aggressorName.
		/// </summary>
		protected string _aggressorMapId;
		/// <summary>
		/// Null when absent at construction or when Dispatch is given null.
		/// </summary>
		protected Nullable<int> _aggressorMembersCount;
		protected string _aggressorName;
		/// <summary>
		/// Required at construction and truncated from a double in the same way as _aggressorLevel.
		/// </summary>
		protected int _aggressorRating;
		/// <summary>
		/// Optional. It stays null when the source object has no battleId key.
		/// </summary>
		protected string _battleId;
		/// <summary>
		/// Optional nested object. When present, Dispatch can forward deeper paths to it through
		/// its own Dispatch method.
		/// </summary>
		protected BattleRewardAtStake _battleReward;
		/// <summary>
		/// Required at construction and converted with Runtime.toBool.
		/// </summary>
		protected bool _canRevenge;
		/// <summary>
		/// Built the same way as _achieveResources but from the clanAchieveResources key, using its
		/// own pair of shared delegates.
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>> _clanAchieveResources;
		/// <summary>
		///	Только если битва на КТ. Кто нападал, всегда в валидном комби
		/// </summary>
		protected ClanWarInfoData _clanWarInfo1;
		/// <summary>
		///	Только если битва на КТ. Кто обороняется, всегда в валидном комби
		/// </summary>
		protected ClanWarInfoData _clanWarInfo2;
		/// <summary>
		/// Null when the source has no damage key.
		/// </summary>
		protected Nullable<int> _damage;
		/// <summary>
		///	будет только если битва по расписанию 
		/// </summary>
		protected Nullable<int> _id;
		/// <summary>
		/// Null when the source has no lostRating key.
		/// </summary>
		protected Nullable<int> _lostRating;
		/// <summary>
		///	Потеряные ресурсы
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>> _lostResources;
		/// <summary>
		///	Нужно ли запушить клан. Только в случае обороны
		/// </summary>
		protected Nullable<bool> _needClanBroadcast;
		/// <summary>
		/// Null when the source has no points key.
		/// </summary>
		protected Nullable<int> _points;
		/// <summary>
		///	Реплей боя, если сазан этого захотел
		/// </summary>
		protected string _replay;
		/// <summary>
		///	Был ли щит при атаке а не значение isShieldSave в декларации
		/// </summary>
		protected Nullable<bool> _shieldSave;
		/// <summary>
		/// Always built from a required array. An empty array gives a zero-length array, not null.
		/// Dispatch replaces the whole array and cannot edit single entries.
		/// </summary>
		protected SquadReport[] _squads;
		/// <summary>
		/// Required at construction and converted with Runtime.toBool.
		/// </summary>
		protected bool _success;
		/// <summary>
		///	Является ли данный бой реваншем
		/// </summary>
		protected Nullable<bool> _successfullRevenge;
		/// <summary>
		///	Если атака выполнялась с карты - куда атаковали?
		/// </summary>
		protected string _targetCellId;
		/// <summary>
		/// Required at construction. It is truncated from a double, so 3.5 is stored as 3.
		/// </summary>
		protected int _targetLevel;
		/// <summary>
		///	Если была атака на клановой территории
		/// </summary>
		protected string _targetMapId;
		/// <summary>
		///	cell, base
		/// </summary>
		protected string _targetType;
		/// <summary>
		///	Время начала битвы
		/// </summary>
		protected double _time;
		/// <summary>
		///	Тип битвы
		/// </summary>
		protected string _type;
		/// <summary>
		/// Optional. It stays null when the source has no victimName key.
		/// </summary>
		protected string _victimName;
		/// <summary>
		///	Просмотрен ли этот отчет. По умолчанию false
		/// </summary>
		protected bool _viewed;
		/// <summary>
		/// Copies every known key of value into the fields, in the same alphabetical order that the
		/// fields are declared. Keys guarded by hasField may be missing. The unguarded keys are
		/// aggressorId, aggressorLevel, aggressorMapId, aggressorName, aggressorRating, canRevenge,
		/// squads, success, targetLevel, targetMapId, targetType, time, type and viewed, and each
		/// of these is expected in the input. No Changed event is raised here, because handlers
		/// cannot be attached before the constructor returns.
		/// </summary>
		public BattleReport( object value ) {
			// The hasField check is what keeps an absent optional key as a null field instead of
			// passing a missing value to the converters.
			if(haxe.root.Reflect.hasField( value, "achieveResources")) {
				// Both delegates are created lazily and cached in the static __hx_current field of
				// their helper class. Later reports reuse the same instances instead of allocating
				// new ones.
				this._achieveResources = new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_new_692__Fun_4.__hx_current ?? (BattleReport_new_692__Fun_4.__hx_current = new BattleReport_new_692__Fun_4())).Delegate), new System.Func<object, int>((BattleReport_new_692__Fun_3.__hx_current ?? (BattleReport_new_692__Fun_3.__hx_current = new BattleReport_new_692__Fun_3())).Delegate), haxe.lang.Runtime.getField( value, "achieveResources", 1490839380, true));
			}
			if(haxe.root.Reflect.hasField( value, "aggressorClanId")) {
				this._aggressorClanId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "aggressorClanId", 628839208, true));
			}
			if(haxe.root.Reflect.hasField( value, "aggressorExp")) {
				// The int returned by Runtime.toInt is wrapped in Nullable so that a present key
				// and an absent one can be told apart.
				this._aggressorExp = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "aggressorExp", 2140931686, true));
			}
			// No hasField guard here, so aggressorId is always read and converted to a string.
			this._aggressorId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "aggressorId", 1839296050, true));
			// getField_f yields a double, and the explicit int cast drops the fraction, so 12.9
			// becomes 12.
			this._aggressorLevel = (int)haxe.lang.Runtime.getField_f( value, "aggressorLevel", 515560333, true);
			if(haxe.root.Reflect.hasField( value, "aggressorLogo")) {
				this._aggressorLogo = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "aggressorLogo", 763573634, true));
			}
			this._aggressorMapId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "aggressorMapId", 796387232, true));
			if(haxe.root.Reflect.hasField( value, "aggressorMembersCount")) {
				this._aggressorMembersCount = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "aggressorMembersCount", 1953782349, true));
			}
			this._aggressorName = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "aggressorName", 785057890, true));
			// Rating is truncated in the same way, so -4.7 becomes -4, because the conversion
			// rounds toward zero.
			this._aggressorRating = (int)haxe.lang.Runtime.getField_f( value, "aggressorRating", 1543028212, true);
			if(haxe.root.Reflect.hasField( value, "battleId")) {
				this._battleId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "battleId", 444777267, true));
			}
			if(haxe.root.Reflect.hasField( value, "battleReward")) {
				// The nested object takes the raw sub-value and reads it in its own constructor.
				this._battleReward = new BattleRewardAtStake( haxe.lang.Runtime.getField( value, "battleReward", 2141130439, true));
			}
			// Read unconditionally and passed through Runtime.toBool.
			this._canRevenge = haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "canRevenge", 1178368890, true));
			if(haxe.root.Reflect.hasField( value, "clanAchieveResources")) {
				// Uses a separate pair of cached delegates from the ones used for achieveResources
				// and lostResources.
				this._clanAchieveResources = new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_new_692__Fun_2.__hx_current ?? (BattleReport_new_692__Fun_2.__hx_current = new BattleReport_new_692__Fun_2())).Delegate), new System.Func<object, int>((BattleReport_new_692__Fun_1.__hx_current ?? (BattleReport_new_692__Fun_1.__hx_current = new BattleReport_new_692__Fun_1())).Delegate), haxe.lang.Runtime.getField( value, "clanAchieveResources", 1776891722, true));
			}
			if(haxe.root.Reflect.hasField( value, "clanWarInfo1")) {
				// clanWarInfo1 and clanWarInfo2 are built the same way from separate keys, and
				// either may be absent.
				this._clanWarInfo1 = new ClanWarInfoData( haxe.lang.Runtime.getField( value, "clanWarInfo1", 1653125041, true));
			}
			if(haxe.root.Reflect.hasField( value, "clanWarInfo2")) {
				this._clanWarInfo2 = new ClanWarInfoData( haxe.lang.Runtime.getField( value, "clanWarInfo2", 1653125042, true));
			}
			if(haxe.root.Reflect.hasField( value, "damage")) {
				this._damage = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "damage", 501518447, true));
			}
			if(haxe.root.Reflect.hasField( value, "id")) {
				this._id = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "id", 23515, true));
			}
			if(haxe.root.Reflect.hasField( value, "lostRating")) {
				this._lostRating = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "lostRating", 261674273, true));
			}
			if(haxe.root.Reflect.hasField( value, "lostResources")) {
				// lostResources follows the same pattern as the other two dictionaries and stays
				// null when its key is absent.
				this._lostResources = new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_new_692__Fun_0.__hx_current ?? (BattleReport_new_692__Fun_0.__hx_current = new BattleReport_new_692__Fun_0())).Delegate), new System.Func<object, int>((BattleReport_new_692__Fun.__hx_current ?? (BattleReport_new_692__Fun.__hx_current = new BattleReport_new_692__Fun())).Delegate), haxe.lang.Runtime.getField( value, "lostResources", 1348579681, true));
			}
			if(haxe.root.Reflect.hasField( value, "needClanBroadcast")) {
				this._needClanBroadcast = (Nullable<bool>)haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "needClanBroadcast", 555011605, true));
			}
			if(haxe.root.Reflect.hasField( value, "points")) {
				this._points = (Nullable<int>)haxe.lang.Runtime.toInt( haxe.lang.Runtime.getField( value, "points", 1999508003, true));
			}
			if(haxe.root.Reflect.hasField( value, "replay")) {
				this._replay = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "replay", 109176615, true));
			}
			if(haxe.root.Reflect.hasField( value, "shieldSave")) {
				this._shieldSave = (Nullable<bool>)haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "shieldSave", 1794300998, true));
			}
			{
				// squads is read without a hasField check and cast straight to a Haxe Array, so
				// its length is read on the next line without any null handling.
				haxe.root.Array tmp = ((haxe.root.Array)haxe.lang.Runtime.getField( value, "squads", 1492251769, true));
				int tmp1 = tmp.length;
				SquadReport[] tmp2 = new global::lanvetor.rambo.gameData.SquadReport[tmp1];;
				// The loop fills the array from the last index down to 0, so each slot keeps the
				// position of its source entry. With a length of 3, slots 2, 1 and 0 are filled in
				// that order. With a length of 0 the body never runs.
				while(((tmp1 - 1) >= 0)) {
					// Each raw entry is wrapped in a new SquadReport that reads its own fields.
					tmp2[tmp1 - 1] = new global::lanvetor.rambo.gameData.SquadReport(((object)(tmp.__get(tmp1 - 1))));
					tmp1--;;
				}
				// The field is assigned only after the loop completes. If a SquadReport
				// constructor throws, _squads is never set.
				this._squads = tmp2;
			}
			// success, targetLevel, targetMapId, targetType, time, type and viewed are all read
			// unconditionally from here on, except for the guarded victimName.
			this._success = haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "success", 944645571, true));
			if(haxe.root.Reflect.hasField( value, "successfullRevenge")) {
				this._successfullRevenge = (Nullable<bool>)haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "successfullRevenge", 808238840, true));
			}
			if(haxe.root.Reflect.hasField( value, "targetCellId")) {
				this._targetCellId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "targetCellId", 1090963534, true));
			}
			// Truncated from a double like the other int fields, so 9.99 is stored as 9.
			this._targetLevel = (int)haxe.lang.Runtime.getField_f( value, "targetLevel", 45804659, true);
			// targetMapId is read without a hasField check, unlike targetCellId just above it.
			this._targetMapId = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "targetMapId", 326631558, true));
			this._targetType = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "targetType", 658083499, true));
			// time is kept as the double returned by getField_f, with no conversion.
			this._time = haxe.lang.Runtime.getField_f( value, "time", 1291635725, true);
			this._type = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "type", 1292432058, true));
			if(haxe.root.Reflect.hasField( value, "victimName")) {
				this._victimName = haxe.lang.Runtime.toString( haxe.lang.Runtime.getField( value, "victimName", 261226483, true));
			}
			// viewed is the last key read, and it is converted with Runtime.toBool.
			this._viewed = haxe.lang.Runtime.toBool( haxe.lang.Runtime.getField( value, "viewed", 1716301316, true));
		}
		/// <summary>
		///	Просмотрен ли этот отчет. По умолчанию false
		/// </summary>
		public event System.Action<System.Boolean> viewedChanged;

		/// <summary>
		/// Raised by Dispatch with the new value, which may be null, after _victimName has been
		/// assigned.
		/// </summary>
		public event System.Action<System.String> victimNameChanged;

		/// <summary>
		///	Тип битвы
		/// </summary>
		public event System.Action<System.String> typeChanged;

		/// <summary>
		///	Время начала битвы
		/// </summary>
		public event System.Action<System.Double> timeChanged;

		/// <summary>
		///	cell, base
		/// </summary>
		public event System.Action<System.String> targetTypeChanged;

		/// <summary>
		///	Если была атака на клановой территории
		/// </summary>
		public event System.Action<System.String> targetMapIdChanged;

		/// <summary>
		/// Raised by Dispatch after targetLevel is reset through Runtime.toInt.
		/// </summary>
		public event System.Action<System.Int32> targetLevelChanged;

		/// <summary>
		///	Если атака выполнялась с карты - куда атаковали?
		/// </summary>
		public event System.Action<System.String> targetCellIdChanged;

		/// <summary>
		///	Является ли данный бой реваншем
		/// </summary>
		public event System.Action<Nullable<System.Boolean>> successfullRevengeChanged;

		/// <summary>
		/// Raised only when Dispatch receives a path ending at success. The constructor never
		/// raises it.
		/// </summary>
		public event System.Action<System.Boolean> successChanged;

		/// <summary>
		/// Receives the whole new array built by Dispatch, never a single changed squad.
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.SquadReport[]> squadsChanged;

		/// <summary>
		///	Был ли щит при атаке а не значение isShieldSave в декларации
		/// </summary>
		public event System.Action<Nullable<System.Boolean>> shieldSaveChanged;

		/// <summary>
		///	Реплей боя, если сазан этого захотел
		/// </summary>
		public event System.Action<System.String> replayChanged;

		/// <summary>
		/// The argument is null when Dispatch was given a null value for points.
		/// </summary>
		public event System.Action<Nullable<System.Int32>> pointsChanged;

		/// <summary>
		///	Нужно ли запушить клан. Только в случае обороны
		/// </summary>
		public event System.Action<Nullable<System.Boolean>> needClanBroadcastChanged;

		/// <summary>
		///	Потеряные ресурсы
		/// </summary>
		public event System.Action<elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>>> lostResourcesChanged;

		/// <summary>
		/// Raised with a null argument when Dispatch clears lostRating.
		/// </summary>
		public event System.Action<Nullable<System.Int32>> lostRatingChanged;

		/// <summary>
		///	будет только если битва по расписанию 
		/// </summary>
		public event System.Action<Nullable<System.Int32>> idChanged;

		/// <summary>
		/// Raised after Dispatch replaces damage. The argument is null when the incoming value was
		/// null.
		/// </summary>
		public event System.Action<Nullable<System.Int32>> damageChanged;

		/// <summary>
		///	Только если битва на КТ. Кто обороняется, всегда в валидном комби
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.ClanWarInfoData> clanWarInfo2Changed;

		/// <summary>
		///	Только если битва на КТ. Кто нападал, всегда в валидном комби
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.ClanWarInfoData> clanWarInfo1Changed;

		/// <summary>
		/// Raised only when the whole dictionary is replaced. A change forwarded into the existing
		/// dictionary does not raise it.
		/// </summary>
		public event System.Action<elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>>> clanAchieveResourcesChanged;

		/// <summary>
		/// Raised after Dispatch converts the incoming value with Runtime.toBool.
		/// </summary>
		public event System.Action<System.Boolean> canRevengeChanged;

		/// <summary>
		/// Raised only when a new BattleRewardAtStake is installed or the field is cleared. Deeper
		/// changes go to the nested object and do not raise this event.
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake> battleRewardChanged;

		/// <summary>
		/// Raised with null when Dispatch clears battleId.
		/// </summary>
		public event System.Action<System.String> battleIdChanged;

		/// <summary>
		/// Raised after Dispatch assigns the rating through Runtime.toInt.
		/// </summary>
		public event System.Action<System.Int32> aggressorRatingChanged;

		/// <summary>
		/// Raised after Dispatch assigns the name through Runtime.toString, without a null check.
		/// </summary>
		public event System.Action<System.String> aggressorNameChanged;

		/// <summary>
		/// Raised with null when Dispatch is given null for this count.
		/// </summary>
		public event System.Action<Nullable<System.Int32>> aggressorMembersCountChanged;

		/// <summary>
		/// Raised after Dispatch assigns the map id through Runtime.toString.
		/// </summary>
		public event System.Action<System.String> aggressorMapIdChanged;

		/// <summary>
		///	Для отображения аватарки оппонента, поля согласно логике (юнит, здание базы, запущенного задачей)
		/// </summary>
		public event System.Action<Nullable<System.Int32>> aggressorLogoChanged;

		/// <summary>
		/// Raised after Dispatch assigns the level through Runtime.toInt.
		/// </summary>
		public event System.Action<System.Int32> aggressorLevelChanged;

		/// <summary>
		/// Raised after Dispatch reassigns aggressorId.
		/// </summary>
		public event System.Action<System.String> aggressorIdChanged;

		/// <summary>
		/// Raised with null when Dispatch is given null for aggressorExp.
		/// </summary>
		public event System.Action<Nullable<System.Int32>> aggressorExpChanged;

		/// <summary>
		/// Raised with null when Dispatch clears the clan id.
		/// </summary>
		public event System.Action<System.String> aggressorClanIdChanged;

		/// <summary>
		///	Полученные ресурсы
		/// </summary>
		public event System.Action<elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>>> achieveResourcesChanged;

		/// <summary>
		///	Просмотрен ли этот отчет. По умолчанию false
		/// </summary>
		public System.Boolean viewed { 
			// Each property body just calls its protected _get_ method, so subclasses read the
			// same fields through those methods.
			get {
				return this._get_viewed();
			}
		}

		/// <summary>
		/// Returns null when the report was built without victimName and no Dispatch has set it
		/// since.
		/// </summary>
		public System.String victimName { 
			get {
				return this._get_victimName();
			}
		}

		/// <summary>
		///	Тип битвы
		/// </summary>
		public System.String type { 
			get {
				return this._get_type();
			}
		}

		/// <summary>
		///	Время начала битвы
		/// </summary>
		public System.Double time { 
			get {
				return this._get_time();
			}
		}

		/// <summary>
		///	cell, base
		/// </summary>
		public System.String targetType { 
			get {
				return this._get_targetType();
			}
		}

		/// <summary>
		///	Если была атака на клановой территории
		/// </summary>
		public System.String targetMapId { 
			get {
				return this._get_targetMapId();
			}
		}

		/// <summary>
		/// Returns the truncated int stored at construction or the last value set by Dispatch.
		/// </summary>
		public System.Int32 targetLevel { 
			get {
				return this._get_targetLevel();
			}
		}

		/// <summary>
		///	Если атака выполнялась с карты - куда атаковали?
		/// </summary>
		public System.String targetCellId { 
			get {
				return this._get_targetCellId();
			}
		}

		/// <summary>
		///	Является ли данный бой реваншем
		/// </summary>
		public Nullable<System.Boolean> successfullRevenge { 
			get {
				return this._get_successfullRevenge();
			}
		}

		/// <summary>
		/// Read-only, and changed only by a Dispatch path that ends at success.
		/// </summary>
		public System.Boolean success { 
			get {
				return this._get_success();
			}
		}

		/// <summary>
		/// Returns the internal array itself, so callers share it with this report until Dispatch
		/// replaces it.
		/// </summary>
		public global::lanvetor.rambo.gameData.SquadReport[] squads { 
			get {
				return this._get_squads();
			}
		}

		/// <summary>
		///	Был ли щит при атаке а не значение isShieldSave в декларации
		/// </summary>
		public Nullable<System.Boolean> shieldSave { 
			get {
				return this._get_shieldSave();
			}
		}

		/// <summary>
		///	Реплей боя, если сазан этого захотел
		/// </summary>
		public System.String replay { 
			get {
				return this._get_replay();
			}
		}

		/// <summary>
		/// Null when the source had no points key and nothing has set it since.
		/// </summary>
		public Nullable<System.Int32> points { 
			get {
				return this._get_points();
			}
		}

		/// <summary>
		///	Нужно ли запушить клан. Только в случае обороны
		/// </summary>
		public Nullable<System.Boolean> needClanBroadcast { 
			get {
				return this._get_needClanBroadcast();
			}
		}

		/// <summary>
		///	Потеряные ресурсы
		/// </summary>
		public elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> lostResources { 
			get {
				return this._get_lostResources();
			}
		}

		/// <summary>
		/// Null until a lostRating value arrives at construction or through Dispatch.
		/// </summary>
		public Nullable<System.Int32> lostRating { 
			get {
				return this._get_lostRating();
			}
		}

		/// <summary>
		///	будет только если битва по расписанию 
		/// </summary>
		public Nullable<System.Int32> id { 
			get {
				return this._get_id();
			}
		}

		/// <summary>
		/// Null when damage was absent and no later change supplied it.
		/// </summary>
		public Nullable<System.Int32> damage { 
			get {
				return this._get_damage();
			}
		}

		/// <summary>
		///	Только если битва на КТ. Кто обороняется, всегда в валидном комби
		/// </summary>
		public global::lanvetor.rambo.gameData.ClanWarInfoData clanWarInfo2 { 
			get {
				return this._get_clanWarInfo2();
			}
		}

		/// <summary>
		///	Только если битва на КТ. Кто нападал, всегда в валидном комби
		/// </summary>
		public global::lanvetor.rambo.gameData.ClanWarInfoData clanWarInfo1 { 
			get {
				return this._get_clanWarInfo1();
			}
		}

		/// <summary>
		/// May be null. Dispatch reads this property to forward deeper paths, so it must be
		/// non-null before such a path arrives.
		/// </summary>
		public elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> clanAchieveResources { 
			get {
				return this._get_clanAchieveResources();
			}
		}

		/// <summary>
		/// Reflects the bool read at construction or the last value set through Dispatch.
		/// </summary>
		public System.Boolean canRevenge { 
			get {
				return this._get_canRevenge();
			}
		}

		/// <summary>
		/// May be null. Dispatch forwards deeper paths through this property, so a null reward
		/// cannot take them.
		/// </summary>
		public global::lanvetor.rambo.gameData.BattleRewardAtStake battleReward { 
			get {
				return this._get_battleReward();
			}
		}

		/// <summary>
		/// Null when the source object had no battleId key.
		/// </summary>
		public System.String battleId { 
			get {
				return this._get_battleId();
			}
		}

		/// <summary>
		/// An int truncated from a double at construction, or the value from Runtime.toInt after a
		/// Dispatch.
		/// </summary>
		public System.Int32 aggressorRating { 
			get {
				return this._get_aggressorRating();
			}
		}

		/// <summary>
		/// Read unconditionally at construction, so it reflects whatever string that conversion
		/// produced.
		/// </summary>
		public System.String aggressorName { 
			get {
				return this._get_aggressorName();
			}
		}

		/// <summary>
		/// Null when absent at construction or cleared by Dispatch.
		/// </summary>
		public Nullable<System.Int32> aggressorMembersCount { 
			get {
				return this._get_aggressorMembersCount();
			}
		}

		/// <summary>
		/// Returns the map id read unconditionally at construction, or the last dispatched value.
		/// </summary>
		public System.String aggressorMapId { 
			get {
				return this._get_aggressorMapId();
			}
		}

		/// <summary>
		///	Для отображения аватарки оппонента, поля согласно логике (юнит, здание базы, запущенного задачей)
		/// </summary>
		public Nullable<System.Int32> aggressorLogo { 
			get {
				return this._get_aggressorLogo();
			}
		}

		/// <summary>
		/// Truncated at construction, so a source value of 2.6 reads back as 2.
		/// </summary>
		public System.Int32 aggressorLevel { 
			get {
				return this._get_aggressorLevel();
			}
		}

		/// <summary>
		/// Returns the aggressor id read unconditionally at construction, or the last dispatched
		/// value.
		/// </summary>
		public System.String aggressorId { 
			get {
				return this._get_aggressorId();
			}
		}

		/// <summary>
		/// Null when aggressorExp was absent or cleared.
		/// </summary>
		public Nullable<System.Int32> aggressorExp { 
			get {
				return this._get_aggressorExp();
			}
		}

		/// <summary>
		/// Null when aggressorClanId was absent or cleared.
		/// </summary>
		public System.String aggressorClanId { 
			get {
				return this._get_aggressorClanId();
			}
		}

		/// <summary>
		///	Полученные ресурсы
		/// </summary>
		public elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> achieveResources { 
			get {
				return this._get_achieveResources();
			}
		}

		/// <summary>
		/// Returns the stored reference, which is the same dictionary instance that Dispatch
		/// forwards nested changes into.
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> _get_achieveResources() {
			return this._achieveResources;
		}

		protected System.String _get_aggressorClanId() {
			return this._aggressorClanId;
		}

		protected Nullable<System.Int32> _get_aggressorExp() {
			return this._aggressorExp;
		}

		protected System.String _get_aggressorId() {
			return this._aggressorId;
		}

		protected System.Int32 _get_aggressorLevel() {
			return this._aggressorLevel;
		}

		/// <summary>
		///	Для отображения аватарки оппонента, поля согласно логике (юнит, здание базы, запущенного задачей)
		/// </summary>
		protected Nullable<System.Int32> _get_aggressorLogo() {
			return this._aggressorLogo;
		}

		protected System.String _get_aggressorMapId() {
			return this._aggressorMapId;
		}

		protected Nullable<System.Int32> _get_aggressorMembersCount() {
			return this._aggressorMembersCount;
		}

		protected System.String _get_aggressorName() {
			return this._aggressorName;
		}

		protected System.Int32 _get_aggressorRating() {
			return this._aggressorRating;
		}

		protected System.String _get_battleId() {
			return this._battleId;
		}

		/// <summary>
		/// Returns the stored reference without copying it.
		/// </summary>
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake _get_battleReward() {
			return this._battleReward;
		}

		protected System.Boolean _get_canRevenge() {
			return this._canRevenge;
		}

		protected elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> _get_clanAchieveResources() {
			return this._clanAchieveResources;
		}

		/// <summary>
		///	Только если битва на КТ. Кто нападал, всегда в валидном комби
		/// </summary>
		protected global::lanvetor.rambo.gameData.ClanWarInfoData _get_clanWarInfo1() {
			return this._clanWarInfo1;
		}

		/// <summary>
		///	Только если битва на КТ. Кто обороняется, всегда в валидном комби
		/// </summary>
		protected global::lanvetor.rambo.gameData.ClanWarInfoData _get_clanWarInfo2() {
			return this._clanWarInfo2;
		}

		protected Nullable<System.Int32> _get_damage() {
			return this._damage;
		}

		/// <summary>
		///	будет только если битва по расписанию 
		/// </summary>
		protected Nullable<System.Int32> _get_id() {
			return this._id;
		}

		protected Nullable<System.Int32> _get_lostRating() {
			return this._lostRating;
		}

		/// <summary>
		///	Потеряные ресурсы
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<System.String, System.Int32, Nullable<System.Int32>> _get_lostResources() {
			return this._lostResources;
		}

		/// <summary>
		///	Нужно ли запушить клан. Только в случае обороны
		/// </summary>
		protected Nullable<System.Boolean> _get_needClanBroadcast() {
			return this._needClanBroadcast;
		}

		protected Nullable<System.Int32> _get_points() {
			return this._points;
		}

		/// <summary>
		///	Реплей боя, если сазан этого захотел
		/// </summary>
		protected System.String _get_replay() {
			return this._replay;
		}

		/// <summary>
		///	Был ли щит при атаке а не значение isShieldSave в декларации
		/// </summary>
		protected Nullable<System.Boolean> _get_shieldSave() {
			return this._shieldSave;
		}

		/// <summary>
		/// Returns the stored array, not a copy, so element changes made by a caller are visible to
		/// every reader of this report.
		/// </summary>
		protected global::lanvetor.rambo.gameData.SquadReport[] _get_squads() {
			return this._squads;
		}

		protected System.Boolean _get_success() {
			return this._success;
		}

		/// <summary>
		///	Является ли данный бой реваншем
		/// </summary>
		protected Nullable<System.Boolean> _get_successfullRevenge() {
			return this._successfullRevenge;
		}

		/// <summary>
		///	Если атака выполнялась с карты - куда атаковали?
		/// </summary>
		protected System.String _get_targetCellId() {
			return this._targetCellId;
		}

		protected System.Int32 _get_targetLevel() {
			return this._targetLevel;
		}

		/// <summary>
		///	Если была атака на клановой территории
		/// </summary>
		protected System.String _get_targetMapId() {
			return this._targetMapId;
		}

		/// <summary>
		///	cell, base
		/// </summary>
		protected System.String _get_targetType() {
			return this._targetType;
		}

		/// <summary>
		///	Время начала битвы
		/// </summary>
		protected System.Double _get_time() {
			return this._time;
		}

		/// <summary>
		///	Тип битвы
		/// </summary>
		protected System.String _get_type() {
			return this._type;
		}

		protected System.String _get_victimName() {
			return this._victimName;
		}

		/// <summary>
		///	Просмотрен ли этот отчет. По умолчанию false
		/// </summary>
		protected System.Boolean _get_viewed() {
			return this._viewed;
		}

		/// <summary>
		/// Applies one change addressed by path, a stack whose top is the property name at this
		/// level. It pops that name, and isTailPath records whether more names remain. With no more
		/// names, the named field is replaced by value and its Changed event fires. With more
		/// names, nested objects receive the remaining path, while scalar fields throw because they
		/// have nothing below them. The method returns true when the name matched a case here and
		/// false otherwise.
		/// </summary>
		public virtual System.Boolean Dispatch( System.Collections.Generic.Stack<System.String> path, object value) {
			string property = path.Pop();
			// isTailPath is true when the popped name was not the last one. With a stack of
			// "battleReward" over "x", popping leaves Count 1, so the path is a tail.
			bool isTailPath = path.Count > 0;
			switch(property) {
				case "achieveResources": {
					if(!isTailPath) {
						// A null value clears the field. Any other value builds a fresh
						// dictionary, so handlers attached to the previous dictionary do not see
						// later changes.
						this._achieveResources = ((value == null) ? null : new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_Dispatch_692__Fun_4.__hx_current ?? (BattleReport_Dispatch_692__Fun_4.__hx_current = new BattleReport_Dispatch_692__Fun_4())).Delegate), new System.Func<object, int>((BattleReport_Dispatch_692__Fun_3.__hx_current ?? (BattleReport_Dispatch_692__Fun_3.__hx_current = new BattleReport_Dispatch_692__Fun_3())).Delegate), value));
						if(this.achieveResourcesChanged != null) {
							this.achieveResourcesChanged(this._achieveResources);
						}
					} else {
						// The remaining path goes into the existing dictionary through the public
						// property, and the return value of the nested Dispatch is not checked.
						// The parent's achieveResourcesChanged event is not raised for nested
						// changes.
						this.achieveResources.Dispatch(path, value);
					}
				}
				break;
				case "aggressorClanId": {
					if(!isTailPath) {
						// Fields that can be absent map a null value to null. This string is
						// converted only when it is non-null.
						this._aggressorClanId = ((value == null) ? ((System.String) (null)) : haxe.lang.Runtime.toString(value));
						if(this.aggressorClanIdChanged != null) {
							this.aggressorClanIdChanged(this._aggressorClanId);
						}
					} else {
						// A scalar field has nothing below it, so a path that continues past
						// aggressorClanId throws instead of being ignored.
						throw new global::System.Exception("Invalid change dispatch: aggressorClanId");
					}
				}
				break;
				case "aggressorExp": {
					if(!isTailPath) {
						// Nullable int fields store the default Nullable, which has no value, when
						// value is null. Otherwise they store Runtime.toInt(value).
						this._aggressorExp = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.aggressorExpChanged != null) {
							this.aggressorExpChanged(this._aggressorExp);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorExp");
					}
				}
				break;
				case "aggressorId": {
					if(!isTailPath) {
						// Unlike the optional strings, aggressorId is passed to Runtime.toString
						// even when value is null.
						this._aggressorId = haxe.lang.Runtime.toString(value);
						if(this.aggressorIdChanged != null) {
							this.aggressorIdChanged(this._aggressorId);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorId");
					}
				}
				break;
				case "aggressorLevel": {
					if(!isTailPath) {
						// aggressorLevel goes through Runtime.toInt here, whereas the constructor
						// casts the result of getField_f.
						this._aggressorLevel = haxe.lang.Runtime.toInt(value);
						if(this.aggressorLevelChanged != null) {
							this.aggressorLevelChanged(this._aggressorLevel);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorLevel");
					}
				}
				break;
				case "aggressorLogo": {
					if(!isTailPath) {
						this._aggressorLogo = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.aggressorLogoChanged != null) {
							this.aggressorLogoChanged(this._aggressorLogo);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorLogo");
					}
				}
				break;
				case "aggressorMapId": {
					if(!isTailPath) {
						this._aggressorMapId = haxe.lang.Runtime.toString(value);
						if(this.aggressorMapIdChanged != null) {
							this.aggressorMapIdChanged(this._aggressorMapId);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorMapId");
					}
				}
				break;
				case "aggressorMembersCount": {
					if(!isTailPath) {
						this._aggressorMembersCount = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.aggressorMembersCountChanged != null) {
							this.aggressorMembersCountChanged(this._aggressorMembersCount);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorMembersCount");
					}
				}
				break;
				case "aggressorName": {
					if(!isTailPath) {
						this._aggressorName = haxe.lang.Runtime.toString(value);
						if(this.aggressorNameChanged != null) {
							this.aggressorNameChanged(this._aggressorName);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorName");
					}
				}
				break;
				case "aggressorRating": {
					if(!isTailPath) {
						this._aggressorRating = haxe.lang.Runtime.toInt(value);
						if(this.aggressorRatingChanged != null) {
							this.aggressorRatingChanged(this._aggressorRating);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: aggressorRating");
					}
				}
				break;
				case "battleId": {
					if(!isTailPath) {
						// battleId can be cleared by a null value, matching its optional read in
						// the constructor.
						this._battleId = ((value == null) ? ((System.String) (null)) : haxe.lang.Runtime.toString(value));
						if(this.battleIdChanged != null) {
							this.battleIdChanged(this._battleId);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: battleId");
					}
				}
				break;
				case "battleReward": {
					if(!isTailPath) {
						// A non-null value builds a new BattleRewardAtStake, replacing the old one
						// rather than merging into it.
						this._battleReward = ((value == null) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake(value));
						if(this.battleRewardChanged != null) {
							this.battleRewardChanged(this._battleReward);
						}
					} else {
						// Forwards into the current reward, so a deeper path arriving while
						// _battleReward is null fails on a null reference.
						this.battleReward.Dispatch(path, value);
					}
				}
				break;
				case "canRevenge": {
					if(!isTailPath) {
						// canRevenge is a plain bool, so the value always goes through
						// Runtime.toBool with no null branch.
						this._canRevenge = haxe.lang.Runtime.toBool(value);
						if(this.canRevengeChanged != null) {
							this.canRevengeChanged(this._canRevenge);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: canRevenge");
					}
				}
				break;
				case "clanAchieveResources": {
					if(!isTailPath) {
						// Uses its own cached pair of Dispatch-side delegates, separate from the
						// ones used in the constructor.
						this._clanAchieveResources = ((value == null) ? null : new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_Dispatch_692__Fun_2.__hx_current ?? (BattleReport_Dispatch_692__Fun_2.__hx_current = new BattleReport_Dispatch_692__Fun_2())).Delegate), new System.Func<object, int>((BattleReport_Dispatch_692__Fun_1.__hx_current ?? (BattleReport_Dispatch_692__Fun_1.__hx_current = new BattleReport_Dispatch_692__Fun_1())).Delegate), value));
						if(this.clanAchieveResourcesChanged != null) {
							this.clanAchieveResourcesChanged(this._clanAchieveResources);
						}
					} else {
						// Nested changes reach the existing clan dictionary, which must not be
						// null at that point.
						this.clanAchieveResources.Dispatch(path, value);
					}
				}
				break;
				case "clanWarInfo1": {
					if(!isTailPath) {
						// Replacing clanWarInfo1 drops the previous object, along with any
						// handlers attached to it.
						this._clanWarInfo1 = ((value == null) ? null : new global::lanvetor.rambo.gameData.ClanWarInfoData(value));
						if(this.clanWarInfo1Changed != null) {
							this.clanWarInfo1Changed(this._clanWarInfo1);
						}
					} else {
						// Forwards the rest of the path to the attacker-side clan war object
						// through its Dispatch.
						this.clanWarInfo1.Dispatch(path, value);
					}
				}
				break;
				case "clanWarInfo2": {
					if(!isTailPath) {
						this._clanWarInfo2 = ((value == null) ? null : new global::lanvetor.rambo.gameData.ClanWarInfoData(value));
						if(this.clanWarInfo2Changed != null) {
							this.clanWarInfo2Changed(this._clanWarInfo2);
						}
					} else {
						// Forwards the rest of the path to the defender-side clan war object.
						this.clanWarInfo2.Dispatch(path, value);
					}
				}
				break;
				case "damage": {
					if(!isTailPath) {
						this._damage = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.damageChanged != null) {
							this.damageChanged(this._damage);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: damage");
					}
				}
				break;
				case "id": {
					if(!isTailPath) {
						// Clearing id leaves a Nullable without a value, as it is for reports
						// whose source object had no id key.
						this._id = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.idChanged != null) {
							this.idChanged(this._id);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "lostRating": {
					if(!isTailPath) {
						this._lostRating = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.lostRatingChanged != null) {
							this.lostRatingChanged(this._lostRating);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: lostRating");
					}
				}
				break;
				case "lostResources": {
					if(!isTailPath) {
						// The same pattern as the other dictionaries: null clears the field,
						// anything else builds a new dictionary.
						this._lostResources = ((value == null) ? null : new elravan.clientapi.DispatchingDictionary<string,int,Nullable<int>>( new System.Func<string, string>((BattleReport_Dispatch_692__Fun_0.__hx_current ?? (BattleReport_Dispatch_692__Fun_0.__hx_current = new BattleReport_Dispatch_692__Fun_0())).Delegate), new System.Func<object, int>((BattleReport_Dispatch_692__Fun.__hx_current ?? (BattleReport_Dispatch_692__Fun.__hx_current = new BattleReport_Dispatch_692__Fun())).Delegate), value));
						if(this.lostResourcesChanged != null) {
							this.lostResourcesChanged(this._lostResources);
						}
					} else {
						// Forwards into the existing lostResources dictionary without raising
						// lostResourcesChanged.
						this.lostResources.Dispatch(path, value);
					}
				}
				break;
				case "needClanBroadcast": {
					if(!isTailPath) {
						// Nullable bool fields store the default Nullable on null, and
						// Runtime.toBool(value) otherwise.
						this._needClanBroadcast = ((value == null) ? ((Nullable<bool>) (default(Nullable<bool>))) : haxe.lang.Runtime.toBool(value));
						if(this.needClanBroadcastChanged != null) {
							this.needClanBroadcastChanged(this._needClanBroadcast);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: needClanBroadcast");
					}
				}
				break;
				case "points": {
					if(!isTailPath) {
						this._points = ((value == null) ? ((Nullable<int>) (default(Nullable<int>))) : haxe.lang.Runtime.toInt(value));
						if(this.pointsChanged != null) {
							this.pointsChanged(this._points);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "replay": {
					if(!isTailPath) {
						this._replay = ((value == null) ? ((System.String) (null)) : haxe.lang.Runtime.toString(value));
						if(this.replayChanged != null) {
							this.replayChanged(this._replay);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: replay");
					}
				}
				break;
				case "shieldSave": {
					if(!isTailPath) {
						// shieldSave follows the same Nullable bool rule as needClanBroadcast.
						this._shieldSave = ((value == null) ? ((Nullable<bool>) (default(Nullable<bool>))) : haxe.lang.Runtime.toBool(value));
						if(this.shieldSaveChanged != null) {
							this.shieldSaveChanged(this._shieldSave);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: shieldSave");
					}
				}
				break;
				case "squads": {
					if(!isTailPath) {
						{
							// The value must be a Haxe Array, since it is cast directly and its
							// length is read without a null check.
							haxe.root.Array tmp = ((haxe.root.Array)value);
							int tmp1 = tmp.length;
							SquadReport[] tmp2 = new global::lanvetor.rambo.gameData.SquadReport[tmp1];
							// Walks from the last index down to 0, as the constructor does, so [a,
							// b] yields SquadReports for a and b at indices 0 and 1.
							while(((tmp1 - 1) >= 0)) {
								tmp2[tmp1 - 1] = new global::lanvetor.rambo.gameData.SquadReport(((object)(tmp.__get(tmp1 - 1))));
								tmp1--;
							}
							// The new array is installed only after every entry has been wrapped,
							// and squadsChanged then receives it as a whole.
							this._squads = tmp2;
						}
						if(this.squadsChanged != null) {
							this.squadsChanged(this._squads);
						}
					} else {
						// A path below squads, such as a single index, is rejected, so changing
						// one squad means sending the whole array.
						throw new global::System.Exception("Invalid change dispatch: squads");
					}
				}
				break;
				case "success": {
					if(!isTailPath) {
						// success has no null branch, so any value goes through Runtime.toBool.
						this._success = haxe.lang.Runtime.toBool(value);
						if(this.successChanged != null) {
							this.successChanged(this._success);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: success");
					}
				}
				break;
				case "successfullRevenge": {
					if(!isTailPath) {
						this._successfullRevenge = ((value == null) ? ((Nullable<bool>) (default(Nullable<bool>))) : haxe.lang.Runtime.toBool(value));
						if(this.successfullRevengeChanged != null) {
							this.successfullRevengeChanged(this._successfullRevenge);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: successfullRevenge");
					}
				}
				break;
				case "targetCellId": {
					if(!isTailPath) {
						// targetCellId can be cleared by a null value, matching its optional read
						// in the constructor.
						this._targetCellId = ((value == null) ? ((System.String) (null)) : haxe.lang.Runtime.toString(value));
						if(this.targetCellIdChanged != null) {
							this.targetCellIdChanged(this._targetCellId);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: targetCellId");
					}
				}
				break;
				case "targetLevel": {
					if(!isTailPath) {
						this._targetLevel = haxe.lang.Runtime.toInt(value);
						if(this.targetLevelChanged != null) {
							this.targetLevelChanged(this._targetLevel);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: targetLevel");
					}
				}
				break;
				case "targetMapId": {
					if(!isTailPath) {
						// targetMapId is converted without a null check, just as it is read
						// without a hasField check in the constructor.
						this._targetMapId = haxe.lang.Runtime.toString(value);
						if(this.targetMapIdChanged != null) {
							this.targetMapIdChanged(this._targetMapId);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: targetMapId");
					}
				}
				break;
				case "targetType": {
					if(!isTailPath) {
						this._targetType = haxe.lang.Runtime.toString(value);
						if(this.targetTypeChanged != null) {
							this.targetTypeChanged(this._targetType);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: targetType");
					}
				}
				break;
				case "time": {
					if(!isTailPath) {
						this._time = haxe.lang.Runtime.toDouble(value);
						if(this.timeChanged != null) {
							this.timeChanged(this._time);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: time");
					}
				}
				break;
				case "type": {
					if(!isTailPath) {
						// type is converted without a null check, like the other fields the
						// constructor reads unconditionally.
						this._type = haxe.lang.Runtime.toString(value);
						if(this.typeChanged != null) {
							this.typeChanged(this._type);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: type");
					}
				}
				break;
				case "victimName": {
					if(!isTailPath) {
						this._victimName = ((value == null) ? ((System.String) (null)) : haxe.lang.Runtime.toString(value));
						if(this.victimNameChanged != null) {
							this.victimNameChanged(this._victimName);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: victimName");
					}
				}
				break;
				case "viewed": {
					if(!isTailPath) {
						// viewed has no null branch, so a null value is passed to Runtime.toBool.
						this._viewed = haxe.lang.Runtime.toBool(value);
						if(this.viewedChanged != null) {
							this.viewedChanged(this._viewed);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: viewed");
					}
				}
				break;
				default: {
					// Pushing the popped name back restores the stack exactly as it arrived, so a
					// caller receiving false can still route the same path somewhere else.
					path.Push(property);
					return false;
				}
			}
			// Reached by every matched case, including those that forwarded to a nested object,
			// whatever that nested call returned.
			return true;
		}
	}
}
