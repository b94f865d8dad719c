/*
 * Reads offer settings from a dynamic object in one pass inside the constructor: a string-to-int
 * weight table, a cooldown, a list of durations, two integer counts and a list of starter pack
 * names. Each collection is copied into a new .NET dictionary or array, and the properties return
 * those same instances through protected getters.
 */
using System;

namespace lanvetor.rambo.defData {

	public class LocalOfferSettingsDef  {
		public LocalOfferSettingsDef(object value) {
			// Reflect.fields lists the object's field names. Each name becomes a dictionary key,
			// and its value is converted with Runtime.toInt. Dictionary.Add throws on a repeated
			// key, so each name must appear only once.
			object weightSource = haxe.lang.Runtime.getField(value, "algorithmWeight", 625020743, true);
			System.Collections.Generic.Dictionary<string,int> weights = new System.Collections.Generic.Dictionary<string,int>();
			haxe.root.Array weightKeys = haxe.root.Reflect.fields(weightSource);
			int keyIndex = 0;
			while (keyIndex < weightKeys.length) {
				string key = haxe.lang.Runtime.toString(weightKeys.__get(keyIndex));
				keyIndex++;
				weights.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(weightSource, key)));
			}
			_algorithmWeight = weights;
			// cooldown is kept as a double, unlike the int fields, so a value such as 1.5 keeps
			// its fraction.
			_cooldown = haxe.lang.Runtime.getField_f(value, "cooldown", 2040679339, true);
			haxe.root.Array durationItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "durations", 1740593823, true);
			int durationCount = durationItems.length;
			double[] durationValues = new double[durationCount];
			// Post-decrement fills the array from the last slot down while keeping source order.
			// For three items the loop writes indices 2, 1 and 0. An empty list skips the loop and
			// leaves a zero-length array.
			while (durationCount-- > 0) {
				durationValues[durationCount] = haxe.lang.Runtime.toDouble(durationItems.__get(durationCount));
			}
			_durations = durationValues;
			_forceShowAtSession = (int)haxe.lang.Runtime.getField_f(value, "forceShowAtSession", 737691899, true);
			_localPackMaxCount = (int)haxe.lang.Runtime.getField_f(value, "localPackMaxCount", 552416655, true);
			haxe.root.Array packItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "starterPacks", 1903775659, true);
			int packCount = packItems.length;
			string[] packValues = new string[packCount];
			while (packCount-- > 0) {
				packValues[packCount] = haxe.lang.Runtime.toString(packItems.__get(packCount));
			}
			_starterPacks = packValues;
		}

		/// <summary>
		/// Returns the stored array itself, so any change a caller makes is seen by every later
		/// reader.
		/// </summary>
		public string[] starterPacks {
			get { return _get_starterPacks(); }
		}

		public int localPackMaxCount {
			get { return _get_localPackMaxCount(); }
		}

		public int forceShowAtSession {
			get { return _get_forceShowAtSession(); }
		}

		public double[] durations {
			get { return _get_durations(); }
		}

		public double cooldown {
			get { return _get_cooldown(); }
		}

		public System.Collections.Generic.Dictionary<string,int> algorithmWeight {
			get { return _get_algorithmWeight(); }
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_algorithmWeight() {
			return this._algorithmWeight;
		}

		protected double _get_cooldown() {
			return this._cooldown;
		}

		protected double[] _get_durations() {
			return this._durations;
		}

		protected int _get_forceShowAtSession() {
			return this._forceShowAtSession;
		}

		protected int _get_localPackMaxCount() {
			return this._localPackMaxCount;
		}

		protected string[] _get_starterPacks() {
			return this._starterPacks;
		}

		protected System.Collections.Generic.Dictionary<string,int> _algorithmWeight;

		protected double _cooldown;

		protected double[] _durations;

		protected int _forceShowAtSession;

		protected int _localPackMaxCount;

		protected string[] _starterPacks;
	}
}
