/*
 * Reads one level of a map item: an optional defense power, a required health and restore
 * duration, a table of named states, and an optional upgrade. Subclass level types call this
 * constructor first and then read their own extra fields from the same source object.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MapItemLevelDef  {
		public MapItemLevelDef(object value) {
			// When defensePower is absent, the nullable field stays null rather than 0.
			if (haxe.root.Reflect.hasField(value, "defensePower")) {
				_defensePower = haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "defensePower", 1528160869, true));
			}
			_health = (int)haxe.lang.Runtime.getField_f(value, "health", 2097555612, true);
			_restoreDuration = (int)haxe.lang.Runtime.getField_f(value, "restoreDuration", 1874669762, true);
			// Each field of states becomes a dictionary entry keyed by its name and parsed by
			// MapItemStateDef. Add throws on a repeated name, and an object with no fields gives
			// an empty dictionary.
			object stateSource = haxe.lang.Runtime.getField(value, "states", 100391234, true);
			System.Collections.Generic.Dictionary<string,MapItemStateDef> stateDefs = new System.Collections.Generic.Dictionary<string,MapItemStateDef>();
			haxe.root.Array stateKeys = haxe.root.Reflect.fields(stateSource);
			int keyIndex = 0;
			while (keyIndex < stateKeys.length) {
				string key = haxe.lang.Runtime.toString(stateKeys.__get(keyIndex));
				keyIndex++;
				stateDefs.Add(key, new MapItemStateDef(haxe.root.Reflect.@field(stateSource, key)));
			}
			_states = stateDefs;
			// upgrade stays null when the source has no upgrade field, so callers must check for
			// null before using it.
			if (haxe.root.Reflect.hasField(value, "upgrade")) {
				_upgrade = new UpgradeDef(haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
			}
		}

		public UpgradeDef upgrade {
			get { return _get_upgrade(); }
		}

		public System.Collections.Generic.Dictionary<string,MapItemStateDef> states {
			get { return _get_states(); }
		}

		public int restoreDuration {
			get { return _get_restoreDuration(); }
		}

		public int health {
			get { return _get_health(); }
		}

		public int? defensePower {
			get { return _get_defensePower(); }
		}

		protected int? _get_defensePower() {
			return this._defensePower;
		}

		protected int _get_health() {
			return this._health;
		}

		protected int _get_restoreDuration() {
			return this._restoreDuration;
		}

		protected System.Collections.Generic.Dictionary<string,MapItemStateDef> _get_states() {
			return this._states;
		}

		protected UpgradeDef _get_upgrade() {
			return this._upgrade;
		}

		protected int? _defensePower;

		protected int _health;

		protected int _restoreDuration;

		protected System.Collections.Generic.Dictionary<string,MapItemStateDef> _states;

		protected UpgradeDef _upgrade;
	}
}
