/*
 * Holds the trigger settings for an advice entry, and every one is optional. Five flags are stored
 * as Nullable<bool> and four numeric values as Nullable<double>. Each key is checked with
 * Reflect.hasField, and an absent key leaves its field null. An empty source object therefore
 * yields an instance whose nine properties are all null.
 */
namespace lanvetor.rambo.defData {
	public class AdviceConditionDef {
		/// <summary>
		/// Null means the key was missing; false means it was present and toBool gave false.
		/// </summary>
		protected System.Nullable<bool> _buildMapItem;
		protected System.Nullable<bool> _captureStoryCell;
		protected System.Nullable<bool> _enemyLimit;
		protected System.Nullable<bool> _openCell;
		protected System.Nullable<double> _recaptureMines;
		protected System.Nullable<double> _upgradeActions;
		protected System.Nullable<bool> _upgradeHq;
		protected System.Nullable<double> _upgradeMapItem;
		protected System.Nullable<double> _upgradeUnits;
		/// <summary>
		/// The nine checks are independent, so keys may appear in any combination and the order of
		/// the reads has no effect on the result.
		/// </summary>
		public AdviceConditionDef(object value) {
			if (haxe.root.Reflect.hasField(value, "buildMapItem")) {
				_buildMapItem = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "buildMapItem", 1024698433, true));
			}
			if (haxe.root.Reflect.hasField(value, "captureStoryCell")) {
				_captureStoryCell = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "captureStoryCell", 1386204881, true));
			}
			if (haxe.root.Reflect.hasField(value, "enemyLimit")) {
				_enemyLimit = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "enemyLimit", 805582803, true));
			}
			if (haxe.root.Reflect.hasField(value, "openCell")) {
				_openCell = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "openCell", 1660485260, true));
			}
			if (haxe.root.Reflect.hasField(value, "recaptureMines")) {
				_recaptureMines = (System.Nullable<double>) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "recaptureMines", 1403326541, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "upgradeActions")) {
				_upgradeActions = (System.Nullable<double>) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "upgradeActions", 1550418625, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "upgradeHq")) {
				_upgradeHq = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "upgradeHq", 1518162629, true));
			}
			if (haxe.root.Reflect.hasField(value, "upgradeMapItem")) {
				_upgradeMapItem = (System.Nullable<double>) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "upgradeMapItem", 536279187, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "upgradeUnits")) {
				_upgradeUnits = (System.Nullable<double>) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "upgradeUnits", 1105391411, true)) ;
			}
		}
		public System.Nullable<double> upgradeUnits {
			get {
				return _get_upgradeUnits();
			}
		}
		public System.Nullable<double> upgradeMapItem {
			get {
				return _get_upgradeMapItem();
			}
		}
		public System.Nullable<bool> upgradeHq {
			get {
				return _get_upgradeHq();
			}
		}
		public System.Nullable<double> upgradeActions {
			get {
				return _get_upgradeActions();
			}
		}
		public System.Nullable<double> recaptureMines {
			get {
				return _get_recaptureMines();
			}
		}
		public System.Nullable<bool> openCell {
			get {
				return _get_openCell();
			}
		}
		public System.Nullable<bool> enemyLimit {
			get {
				return _get_enemyLimit();
			}
		}
		public System.Nullable<bool> captureStoryCell {
			get {
				return _get_captureStoryCell();
			}
		}
		public System.Nullable<bool> buildMapItem {
			get {
				return _get_buildMapItem();
			}
		}
		protected System.Nullable<bool> _get_buildMapItem() {
			return _buildMapItem;
		}
		protected System.Nullable<bool> _get_captureStoryCell() {
			return _captureStoryCell;
		}
		protected System.Nullable<bool> _get_enemyLimit() {
			return _enemyLimit;
		}
		protected System.Nullable<bool> _get_openCell() {
			return _openCell;
		}
		protected System.Nullable<double> _get_recaptureMines() {
			return _recaptureMines;
		}
		protected System.Nullable<double> _get_upgradeActions() {
			return _upgradeActions;
		}
		protected System.Nullable<bool> _get_upgradeHq() {
			return _upgradeHq;
		}
		protected System.Nullable<double> _get_upgradeMapItem() {
			return _upgradeMapItem;
		}
		protected System.Nullable<double> _get_upgradeUnits() {
			return _upgradeUnits;
		}
	}
}
