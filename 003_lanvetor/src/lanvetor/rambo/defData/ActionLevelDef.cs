/*
 * Represents one level of an action. damage and duration are required; cooldown, cooldownInc and
 * count are optional, as is an upgrade record parsed into UpgradeDef.
 */
namespace lanvetor.rambo.defData {
	public class ActionLevelDef {
		protected System.Nullable<int> _cooldown;
		protected System.Nullable<int> _cooldownInc;
		protected System.Nullable<int> _count;
		protected int _damage;
		protected int _duration;
		protected lanvetor.rambo.defData.UpgradeDef _upgrade;
		/// <summary>
		/// Each optional key is checked with Reflect.hasField first. When a key is missing, the
		/// matching Nullable field keeps its default null, and _upgrade stays null.
		/// </summary>
		public ActionLevelDef(object value) {
			if (haxe.root.Reflect.hasField(value, "cooldown")) {
				// A present cooldown is converted with toInt and wrapped, so the property is null
				// only when the key is absent.
				_cooldown = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "cooldown", 2040679339, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "cooldownInc")) {
				_cooldownInc = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "cooldownInc", 1004393971, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "count")) {
				_count = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "count", 1248019663, true)) ;
			}
			// damage and duration are cast from a floating value to int, truncating toward zero:
			// 12.99 becomes 12.
			_damage = ((int) (haxe.lang.Runtime.getField_f(value, "damage", 501518447, true)) );
			_duration = ((int) (haxe.lang.Runtime.getField_f(value, "duration", 344854356, true)) );
			if (haxe.root.Reflect.hasField(value, "upgrade")) {
				// The nested upgrade object is parsed immediately, so an UpgradeDef exists exactly
				// when the key was present.
				_upgrade = new lanvetor.rambo.defData.UpgradeDef(haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
			}
		}
		public lanvetor.rambo.defData.UpgradeDef upgrade {
			get {
				return _get_upgrade();
			}
		}
		public int duration {
			get {
				return _get_duration();
			}
		}
		public int damage {
			get {
				return _get_damage();
			}
		}
		public System.Nullable<int> count {
			get {
				return _get_count();
			}
		}
		public System.Nullable<int> cooldownInc {
			get {
				return _get_cooldownInc();
			}
		}
		public System.Nullable<int> cooldown {
			get {
				return _get_cooldown();
			}
		}
		protected System.Nullable<int> _get_cooldown() {
			return _cooldown;
		}
		protected System.Nullable<int> _get_cooldownInc() {
			return _cooldownInc;
		}
		protected System.Nullable<int> _get_count() {
			return _count;
		}
		protected int _get_damage() {
			return _damage;
		}
		protected int _get_duration() {
			return _duration;
		}
		protected lanvetor.rambo.defData.UpgradeDef _get_upgrade() {
			return _upgrade;
		}
	}
}
