/*
 * Describes one free chest entry and its timing, built from a dynamic object in three nested
 * layers. FreeChestsDef takes a required chest string, an optional integer "next" and a required
 * "timeoutType" object, which it passes to FreeChestsDef_timeoutType. That class keeps an optional
 * "daily" object and an optional numeric "timeout". The daily object goes on to
 * FreeChestsDef_timeoutType_daily, which needs both an integer count and a numeric timeout.
 */
namespace lanvetor.rambo.defData {
	public class FreeChestsDef {
		public FreeChestsDef(object value) {
			this._chest = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			// A missing "next" leaves the value null, which is distinct from a present value of 0.
			if (haxe.root.Reflect.hasField(value, "next")) {
				this._next = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "next", 1224901875, true))) );
			}
			this._timeoutType = new FreeChestsDef_timeoutType(haxe.lang.Runtime.getField(value, "timeoutType", 1995546107, true));
		}
		
		protected string _chest;
		
		protected int? _next;
		
		protected FreeChestsDef_timeoutType _timeoutType;
		
		public FreeChestsDef_timeoutType timeoutType {
			get { return this._get_timeoutType(); }
		}
		
		public int? next {
			get { return this._get_next(); }
		}
		
		public string chest {
			get { return this._get_chest(); }
		}
		
		protected string _get_chest() {
			return this._chest;
		}
		
		protected int? _get_next() {
			return this._next;
		}
		
		protected FreeChestsDef_timeoutType _get_timeoutType() {
			return this._timeoutType;
		}
		
	}
}





namespace lanvetor.rambo.defData {
	public class FreeChestsDef_timeoutType {
		public FreeChestsDef_timeoutType(object value) {
			// Either, both or neither of "daily" and "timeout" may be present. Each absent one
			// reads back as null, so callers must test both before choosing a timing rule.
			if (haxe.root.Reflect.hasField(value, "daily")) {
				this._daily = new FreeChestsDef_timeoutType_daily(haxe.lang.Runtime.getField(value, "daily", 1417658329, true));
			}
			if (haxe.root.Reflect.hasField(value, "timeout")) {
				this._timeout = ((double?) (haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "timeout", 1492589217, true))) );
			}
		}
		
		protected FreeChestsDef_timeoutType_daily _daily;
		
		protected double? _timeout;
		
		public double? timeout {
			get { return this._get_timeout(); }
		}
		
		public FreeChestsDef_timeoutType_daily daily {
			get { return this._get_daily(); }
		}
		
		protected FreeChestsDef_timeoutType_daily _get_daily() {
			return this._daily;
		}
		
		protected double? _get_timeout() {
			return this._timeout;
		}
		
	}
}





namespace lanvetor.rambo.defData {
	public class FreeChestsDef_timeoutType_daily {
		public FreeChestsDef_timeoutType_daily(object value) {
			// The count is truncated toward zero, so 3.9 becomes 3. The timeout keeps its
			// fractional part as a double.
			this._count = ((int) (haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._timeout = haxe.lang.Runtime.getField_f(value, "timeout", 1492589217, true);
		}
		
		protected int _count;
		
		protected double _timeout;
		
		public double timeout {
			get { return this._get_timeout(); }
		}
		
		public int count {
			get { return this._get_count(); }
		}
		
		protected int _get_count() {
			return this._count;
		}
		
		protected double _get_timeout() {
			return this._timeout;
		}
		
	}
}
