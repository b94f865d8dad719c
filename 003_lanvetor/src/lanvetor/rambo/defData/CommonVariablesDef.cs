/*
 * Parses one dynamic object of game-wide tuning values into typed fields in a single constructor
 * pass. Doubles are stored as read and counts are truncated to int, while one string and one bool
 * are converted by the runtime. Three sub-objects become their own definition types, and two
 * arrays are built element by element. Every public property forwards to a protected getter that
 * returns the stored field, so nothing is recomputed after construction.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CommonVariablesDef {
		
		public CommonVariablesDef(object value) {
			// Double settings are stored exactly as read with no range check, so a zero or
			// negative period, factor or multiplier reaches callers unchanged.
			this._battleSpeedUpHQHealth = ((double)(Runtime.getField_f(value, "battleSpeedUpHQHealth", 469880303, true)) );
			// Integer settings come in as double and the cast truncates toward zero, so 2.99
			// becomes 2 and -0.5 becomes 0. A fractional part in the data is dropped, not rounded.
			this._battlesWithoutMicrocontrol = ((int)(((double)(Runtime.getField_f(value, "battlesWithoutMicrocontrol", 888313286, true))) ));
			this._changeEnemyPeriod = ((double)(Runtime.getField_f(value, "changeEnemyPeriod", 832924121, true)) );
			this._changeEnemyPeriodForMines = ((double)(Runtime.getField_f(value, "changeEnemyPeriodForMines", 221716912, true)) );
			this._defaultHeroSacrificeExp = ((int)(((double)(Runtime.getField_f(value, "defaultHeroSacrificeExp", 2033867623, true))) ));
			// defaultRegion is converted with Runtime.toString rather than cast, so the stored
			// value is the string form the runtime produces for that field.
			this._defaultRegion = Runtime.toString(Runtime.getField(value, "defaultRegion", 2063963285, true));
			this._defenderHeroHealthModifier = ((double)(Runtime.getField_f(value, "defenderHeroHealthModifier", 273643440, true)) );
			// Nested settings objects go to their own definition constructors, which do their own
			// parsing, and an exception thrown there propagates out of this constructor.
			this._enableTemporaryMissionsRestriction = new RestrictionsDef(Runtime.getField(value, "enableTemporaryMissionsRestriction", 48479927, true));
			this._exchangeTimeFactor = ((double)(Runtime.getField_f(value, "exchangeTimeFactor", 843075775, true)) );
			this._exchangeTimePow = ((double)(Runtime.getField_f(value, "exchangeTimePow", 1111052200, true)) );
			this._facebookReward = new FacebookRewardDef(Runtime.getField(value, "facebookReward", 1157337941, true));
			// fusionGrowth and levelGrowth are stored raw, and how they are applied is left to the
			// callers.
			this._fusionGrowth = ((double)(Runtime.getField_f(value, "fusionGrowth", 2050703211, true)) );
			this._globalUpdateTimeOffset = ((double)(Runtime.getField_f(value, "globalUpdateTimeOffset", 1562243692, true)) );
			this._heroSacrificeExpMultiplier = ((double)(Runtime.getField_f(value, "heroSacrificeExpMultiplier", 1583440807, true)) );
			this._levelGrowth = ((double)(Runtime.getField_f(value, "levelGrowth", 1664102635, true)) );
			// looseBlockers is cast to a Haxe array and copied into a C# array of the same length,
			// with one LooseBlocker per element in source order. An empty list gives an empty
			// array, not null.
			var looseBlockersData = ((haxe.root.Array)Runtime.getField(value, "looseBlockers", 1572281975, true));
			var looseBlockers = new LooseBlocker[looseBlockersData.length];
			for (var i = 0; i < looseBlockers.Length; i++) {
				looseBlockers[i] = new LooseBlocker(looseBlockersData.__get(i));
			}
			this._looseBlockers = looseBlockers;
			this._manuallyReplaceContractDelay = ((double)(Runtime.getField_f(value, "manuallyReplaceContractDelay", 567627824, true)) );
			// The max and min counts below use the same truncating cast, so a source value of 10.0
			// stores 10 and 10.6 also stores 10.
			this._maxBaseSpawnAfterTutor = ((int)(((double)(Runtime.getField_f(value, "maxBaseSpawnAfterTutor", 1578230976, true))) ));
			this._maxBattleReportsCount = ((int)(((double)(Runtime.getField_f(value, "maxBattleReportsCount", 1030396972, true))) ));
			this._maxDailyContractsCount = ((int)(((double)(Runtime.getField_f(value, "maxDailyContractsCount", 325242211, true))) ));
			this._maxHeroTombs = ((int)(((double)(Runtime.getField_f(value, "maxHeroTombs", 1745056581, true))) ));
			this._maxRateUsShowTimes = ((int)(((double)(Runtime.getField_f(value, "maxRateUsShowTimes", 1698818567, true))) ));
			this._minTributeAmount = ((int)(((double)(Runtime.getField_f(value, "minTributeAmount", 2014564085, true))) ));
			this._mineRewardRandomSpread = ((double)(Runtime.getField_f(value, "mineRewardRandomSpread", 1592271448, true)) );
			this._rateUsShowCooldown = ((double)(Runtime.getField_f(value, "rateUsShowCooldown", 1044551750, true)) );
			this._replaceTemporaryMissionDelay = ((double)(Runtime.getField_f(value, "replaceTemporaryMissionDelay", 492577268, true)) );
			// speedupValues converts each element with Runtime.toInt instead of the double cast
			// used for scalar integers. Length and order match the source array.
			var speedupValuesData = ((haxe.root.Array)Runtime.getField(value, "speedupValues", 241470244, true));
			var speedupValues = new int[speedupValuesData.length];
			for (var i = 0; i < speedupValues.Length; i++) {
				speedupValues[i] = Runtime.toInt(speedupValuesData.__get(i));
			}
			this._speedupValues = speedupValues;
			this._videoOfferSpawnTime = new VideoOfferSpawnTimeDef(Runtime.getField(value, "videoOfferSpawnTime", 219521159, true));
			// Runtime.toBool converts the dynamic field to a bool. Unlike the detailed flag in
			// CommonOfferRewardDef, this one is read without a presence check and is not nullable.
			this._videoOffersEnabled = Runtime.toBool(Runtime.getField(value, "videoOffersEnabled", 178723951, true));
		}
		
		/// <summary>
		/// Each public property below delegates to a non-virtual protected getter. A subclass
		/// therefore cannot change what a property returns by overriding; it can only write the
		/// protected backing field.
		/// </summary>
		public bool videoOffersEnabled {
			get {
				return this._get_videoOffersEnabled();
			}
		}
		
		/// <summary>
		/// Returns the same VideoOfferSpawnTimeDef instance on every call, not a copy.
		/// </summary>
		public VideoOfferSpawnTimeDef videoOfferSpawnTime {
			get {
				return this._get_videoOfferSpawnTime();
			}
		}
		
		/// <summary>
		/// The stored array itself is returned, not a copy, so writing an element through this
		/// property changes the value every later caller sees.
		/// </summary>
		public int[] speedupValues {
			get {
				return this._get_speedupValues();
			}
		}
		
		public double replaceTemporaryMissionDelay {
			get {
				return this._get_replaceTemporaryMissionDelay();
			}
		}
		
		public double rateUsShowCooldown {
			get {
				return this._get_rateUsShowCooldown();
			}
		}
		
		public double mineRewardRandomSpread {
			get {
				return this._get_mineRewardRandomSpread();
			}
		}
		
		public int minTributeAmount {
			get {
				return this._get_minTributeAmount();
			}
		}
		
		public int maxRateUsShowTimes {
			get {
				return this._get_maxRateUsShowTimes();
			}
		}
		
		public int maxHeroTombs {
			get {
				return this._get_maxHeroTombs();
			}
		}
		
		public int maxDailyContractsCount {
			get {
				return this._get_maxDailyContractsCount();
			}
		}
		
		public int maxBattleReportsCount {
			get {
				return this._get_maxBattleReportsCount();
			}
		}
		
		public int maxBaseSpawnAfterTutor {
			get {
				return this._get_maxBaseSpawnAfterTutor();
			}
		}
		
		public double manuallyReplaceContractDelay {
			get {
				return this._get_manuallyReplaceContractDelay();
			}
		}
		
		/// <summary>
		/// As with speedupValues, the stored LooseBlocker array is shared with callers, and its
		/// length is fixed at construction.
		/// </summary>
		public LooseBlocker[] looseBlockers {
			get {
				return this._get_looseBlockers();
			}
		}
		
		public double levelGrowth {
			get {
				return this._get_levelGrowth();
			}
		}
		
		public double heroSacrificeExpMultiplier {
			get {
				return this._get_heroSacrificeExpMultiplier();
			}
		}
		
		public double globalUpdateTimeOffset {
			get {
				return this._get_globalUpdateTimeOffset();
			}
		}
		
		public double fusionGrowth {
			get {
				return this._get_fusionGrowth();
			}
		}
		
		public FacebookRewardDef facebookReward {
			get {
				return this._get_facebookReward();
			}
		}
		
		public double exchangeTimePow {
			get {
				return this._get_exchangeTimePow();
			}
		}
		
		public double exchangeTimeFactor {
			get {
				return this._get_exchangeTimeFactor();
			}
		}
		
		public RestrictionsDef enableTemporaryMissionsRestriction {
			get {
				return this._get_enableTemporaryMissionsRestriction();
			}
		}
		
		public double defenderHeroHealthModifier {
			get {
				return this._get_defenderHeroHealthModifier();
			}
		}
		
		public string defaultRegion {
			get {
				return this._get_defaultRegion();
			}
		}
		
		public int defaultHeroSacrificeExp {
			get {
				return this._get_defaultHeroSacrificeExp();
			}
		}
		
		public double changeEnemyPeriodForMines {
			get {
				return this._get_changeEnemyPeriodForMines();
			}
		}
		
		public double changeEnemyPeriod {
			get {
				return this._get_changeEnemyPeriod();
			}
		}
		
		public int battlesWithoutMicrocontrol {
			get {
				return this._get_battlesWithoutMicrocontrol();
			}
		}
		
		public double battleSpeedUpHQHealth {
			get {
				return this._get_battleSpeedUpHQHealth();
			}
		}
		
		/// <summary>
		/// The getters are plain field reads with no lazy work or validation. An instance obtained
		/// through new has finished the constructor, so the getters return parsed values.
		/// </summary>
		protected double _get_battleSpeedUpHQHealth() {
			return this._battleSpeedUpHQHealth;
		}
		
		protected int _get_battlesWithoutMicrocontrol() {
			return this._battlesWithoutMicrocontrol;
		}
		
		protected double _get_changeEnemyPeriod() {
			return this._changeEnemyPeriod;
		}
		
		protected double _get_changeEnemyPeriodForMines() {
			return this._changeEnemyPeriodForMines;
		}
		
		protected int _get_defaultHeroSacrificeExp() {
			return this._defaultHeroSacrificeExp;
		}
		
		protected string _get_defaultRegion() {
			return this._defaultRegion;
		}
		
		protected double _get_defenderHeroHealthModifier() {
			return this._defenderHeroHealthModifier;
		}
		
		protected RestrictionsDef _get_enableTemporaryMissionsRestriction() {
			return this._enableTemporaryMissionsRestriction;
		}
		
		protected double _get_exchangeTimeFactor() {
			return this._exchangeTimeFactor;
		}
		
		protected double _get_exchangeTimePow() {
			return this._exchangeTimePow;
		}
		
		protected FacebookRewardDef _get_facebookReward() {
			return this._facebookReward;
		}
		
		protected double _get_fusionGrowth() {
			return this._fusionGrowth;
		}
		
		protected double _get_globalUpdateTimeOffset() {
			return this._globalUpdateTimeOffset;
		}
		
		protected double _get_heroSacrificeExpMultiplier() {
			return this._heroSacrificeExpMultiplier;
		}
		
		protected double _get_levelGrowth() {
			return this._levelGrowth;
		}
		
		protected LooseBlocker[] _get_looseBlockers() {
			return this._looseBlockers;
		}
		
		protected double _get_manuallyReplaceContractDelay() {
			return this._manuallyReplaceContractDelay;
		}
		
		protected int _get_maxBaseSpawnAfterTutor() {
			return this._maxBaseSpawnAfterTutor;
		}
		
		protected int _get_maxBattleReportsCount() {
			return this._maxBattleReportsCount;
		}
		
		protected int _get_maxDailyContractsCount() {
			return this._maxDailyContractsCount;
		}
		
		protected int _get_maxHeroTombs() {
			return this._maxHeroTombs;
		}
		
		protected int _get_maxRateUsShowTimes() {
			return this._maxRateUsShowTimes;
		}
		
		protected int _get_minTributeAmount() {
			return this._minTributeAmount;
		}
		
		protected double _get_mineRewardRandomSpread() {
			return this._mineRewardRandomSpread;
		}
		
		protected double _get_rateUsShowCooldown() {
			return this._rateUsShowCooldown;
		}
		
		protected double _get_replaceTemporaryMissionDelay() {
			return this._replaceTemporaryMissionDelay;
		}
		
		protected int[] _get_speedupValues() {
			return this._speedupValues;
		}
		
		protected VideoOfferSpawnTimeDef _get_videoOfferSpawnTime() {
			return this._videoOfferSpawnTime;
		}
		
		protected bool _get_videoOffersEnabled() {
			return this._videoOffersEnabled;
		}
		
		/// <summary>
		/// The backing fields are protected and not readonly, so subclasses may reassign them.
		/// Within this class, only the constructor sets them.
		/// </summary>
		protected double _battleSpeedUpHQHealth;
		
		protected int _battlesWithoutMicrocontrol;
		
		protected double _changeEnemyPeriod;
		
		protected double _changeEnemyPeriodForMines;
		
		protected int _defaultHeroSacrificeExp;
		
		protected string _defaultRegion;
		
		protected double _defenderHeroHealthModifier;
		
		protected RestrictionsDef _enableTemporaryMissionsRestriction;
		
		protected double _exchangeTimeFactor;
		
		protected double _exchangeTimePow;
		
		protected FacebookRewardDef _facebookReward;
		
		protected double _fusionGrowth;
		
		protected double _globalUpdateTimeOffset;
		
		protected double _heroSacrificeExpMultiplier;
		
		protected double _levelGrowth;
		
		protected LooseBlocker[] _looseBlockers;
		
		protected double _manuallyReplaceContractDelay;
		
		protected int _maxBaseSpawnAfterTutor;
		
		protected int _maxBattleReportsCount;
		
		protected int _maxDailyContractsCount;
		
		protected int _maxHeroTombs;
		
		protected int _maxRateUsShowTimes;
		
		protected int _minTributeAmount;
		
		protected double _mineRewardRandomSpread;
		
		protected double _rateUsShowCooldown;
		
		protected double _replaceTemporaryMissionDelay;
		
		/// <summary>
		/// The elements of _speedupValues and _looseBlockers can still be changed through the
		/// public properties, even though the fields themselves are not reassigned.
		/// </summary>
		protected int[] _speedupValues;
		
		protected VideoOfferSpawnTimeDef _videoOfferSpawnTime;
		
		protected bool _videoOffersEnabled;
		
	}
}
