/*
 * Headquarters definition built on the resource storage definition, adding numeric combat and
 * targeting settings. Eight integers are required and are truncated toward zero from the numeric
 * source. The three target timing settings are optional and stay null when missing. Its level list
 * is made of DefenseHeadquartersLevelDef objects, so each level carries the headquarters level
 * data plus a damage value.
 */
using System;

namespace lanvetor.rambo.defData {
	public class HeadquartersDef : ResourceStorageBaseDef {
		public HeadquartersDef(object value) : base(value) {
			// Each cast drops the fraction: a raw attackTime of 250.9 becomes 250, and -1.5
			// becomes -1.
			this._attackTime = ((int) (haxe.lang.Runtime.getField_f(value, "attackTime", 119764981, true)) );
			this._damageRange = ((int) (haxe.lang.Runtime.getField_f(value, "damageRange", 1148949198, true)) );
			this._gunHealth = ((int) (haxe.lang.Runtime.getField_f(value, "gunHealth", 318966588, true)) );
			this._maxRange = ((int) (haxe.lang.Runtime.getField_f(value, "maxRange", 238876793, true)) );
			this._minRange = ((int) (haxe.lang.Runtime.getField_f(value, "minRange", 1532433099, true)) );
			this._projectileSpeed = ((int) (haxe.lang.Runtime.getField_f(value, "projectileSpeed", 407925982, true)) );
			this._shotDelay = ((int) (haxe.lang.Runtime.getField_f(value, "shotDelay", 1383671849, true)) );
			this._spread = ((int) (haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true)) );
			// The three target settings go through hasField and int?. An absent value reads as
			// null, while a present 0 stays 0.
			if (haxe.root.Reflect.hasField(value, "targetSearchPeriod")) {
				this._targetSearchPeriod = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetSearchPeriod", 1768449914, true))) );
			}
			if (haxe.root.Reflect.hasField(value, "targetThreshold")) {
				this._targetThreshold = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetThreshold", 425934362, true))) );
			}
			if (haxe.root.Reflect.hasField(value, "targetUpdatePeriod")) {
				this._targetUpdatePeriod = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "targetUpdatePeriod", 82214107, true))) );
			}
		}
		
		/// <summary>
		/// Backing fields are protected, so subclasses can read them without the getters.
		/// </summary>
		protected int _attackTime;
		
		protected int _damageRange;
		
		protected int _gunHealth;
		
		protected int _maxRange;
		
		protected int _minRange;
		
		protected int _projectileSpeed;
		
		protected int _shotDelay;
		
		protected int _spread;
		
		protected int? _targetSearchPeriod;
		
		protected int? _targetThreshold;
		
		protected int? _targetUpdatePeriod;
		
		public int? targetUpdatePeriod {
			get { return this._get_targetUpdatePeriod(); }
		}
		
		public int? targetThreshold {
			get { return this._get_targetThreshold(); }
		}
		
		public int? targetSearchPeriod {
			get { return this._get_targetSearchPeriod(); }
		}
		
		public int spread {
			get { return this._get_spread(); }
		}
		
		public int shotDelay {
			get { return this._get_shotDelay(); }
		}
		
		public int projectileSpeed {
			get { return this._get_projectileSpeed(); }
		}
		
		public int minRange {
			get { return this._get_minRange(); }
		}
		
		public int maxRange {
			get { return this._get_maxRange(); }
		}
		
		public int gunHealth {
			get { return this._get_gunHealth(); }
		}
		
		public int damageRange {
			get { return this._get_damageRange(); }
		}
		
		public int attackTime {
			get { return this._get_attackTime(); }
		}
		
		protected int _get_attackTime() {
			return this._attackTime;
		}
		
		protected int _get_damageRange() {
			return this._damageRange;
		}
		
		protected int _get_gunHealth() {
			return this._gunHealth;
		}
		
		
		/// <summary>
		/// Overrides the base level builder. The array is allocated as
		/// DefenseHeadquartersLevelDef[] and returned as MapItemLevelDef[] through array
		/// covariance, so writing a level of any other subtype into it later throws
		/// ArrayTypeMismatchException.
		/// </summary>
		protected override MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array _g = ((haxe.root.Array) (value) );
			int _g1 = _g.length;
			DefenseHeadquartersLevelDef[] _g2 = new DefenseHeadquartersLevelDef[_g1];
			// Counting down from length-1, a three-level array is filled at indices 2, 1 and then
			// 0, which keeps level order. Zero levels give an empty array.
			while (_g1-- > 0){
				_g2[_g1] = new DefenseHeadquartersLevelDef(_g.__get(_g1));
			}
			return ((MapItemLevelDef[]) (_g2) );
		}
		
		
		protected int _get_maxRange() {
			return this._maxRange;
		}
		
		protected int _get_minRange() {
			return this._minRange;
		}
		
		protected int _get_projectileSpeed() {
			return this._projectileSpeed;
		}
		
		protected int _get_shotDelay() {
			return this._shotDelay;
		}
		
		protected int _get_spread() {
			return this._spread;
		}
		
		protected int? _get_targetSearchPeriod() {
			return this._targetSearchPeriod;
		}
		
		protected int? _get_targetThreshold() {
			return this._targetThreshold;
		}
		
		protected int? _get_targetUpdatePeriod() {
			return this._targetUpdatePeriod;
		}
		
	}
}
