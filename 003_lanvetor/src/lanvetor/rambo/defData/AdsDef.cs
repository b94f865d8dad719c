/*
 * Collects ad settings. These are an array of AdContentOptionDef built from adContentOptions,
 * minimum and maximum lengths kept as doubles, and a map from provider name to a boolean flag. All
 * four are required and built in the constructor. Each option element is parsed in order, so
 * adContentOptions[i] matches source element i.
 */
namespace lanvetor.rambo.defData {
	public class AdsDef {
		protected lanvetor.rambo.defData.AdContentOptionDef[] _adContentOptions;
		/// <summary>
		/// Kept as the double returned by getField_f with no truncation, so a length of 15.5 stays
		/// 15.5.
		/// </summary>
		protected double _maxAdLangth;
		protected double _minAdLangth;
		protected System.Collections.Generic.Dictionary<string, bool> _providers;
		public AdsDef(object value) {
			haxe.root.Array list = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "adContentOptions", 464414568, true)) );
			int next = 0;
			int count = list.length;
			lanvetor.rambo.defData.AdContentOptionDef[] result = new lanvetor.rambo.defData.AdContentOptionDef[count];
			while (next < count) {
				int i = next++;
				result[i] = new lanvetor.rambo.defData.AdContentOptionDef(list.__get(i));
			}
			_adContentOptions = result;
			_maxAdLangth = haxe.lang.Runtime.getField_f(value, "maxAdLangth", 1715954409, true);
			_minAdLangth = haxe.lang.Runtime.getField_f(value, "minAdLangth", 724371415, true);
			{
				// Each key from Reflect.fields becomes a dictionary entry whose value is converted
				// with toBool. Dictionary.Add throws ArgumentException on a repeated key, and the
				// finished dictionary is returned by reference from providers.
				object source = haxe.lang.Runtime.getField(value, "providers", 796465698, true);
				System.Collections.Generic.Dictionary<string, bool> map = new System.Collections.Generic.Dictionary<string, bool>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(source);
				while (index < keys.length) {
					string key = haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					map.Add(key, haxe.lang.Runtime.toBool(haxe.root.Reflect.field(source, key)));
				}
				_providers = map;
			}
		}
		public System.Collections.Generic.Dictionary<string, bool> providers {
			get {
				return _get_providers();
			}
		}
		public double minAdLangth {
			get {
				return _get_minAdLangth();
			}
		}
		public double maxAdLangth {
			get {
				return _get_maxAdLangth();
			}
		}
		public lanvetor.rambo.defData.AdContentOptionDef[] adContentOptions {
			get {
				return _get_adContentOptions();
			}
		}
		protected lanvetor.rambo.defData.AdContentOptionDef[] _get_adContentOptions() {
			return _adContentOptions;
		}
		protected double _get_maxAdLangth() {
			return _maxAdLangth;
		}
		protected double _get_minAdLangth() {
			return _minAdLangth;
		}
		protected System.Collections.Generic.Dictionary<string, bool> _get_providers() {
			return _providers;
		}
	}
}
