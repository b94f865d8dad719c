/*
 * Adds one string, clanBaseLocation, which is read without a presence check after the base
 * constructor has filled the shared level fields.
 */
namespace lanvetor.rambo.defData {
	public class LockedAreaLevelDef : lanvetor.rambo.defData.MapItemLevelDef  {
		public LockedAreaLevelDef(object value) : base(value) {
			_clanBaseLocation = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "clanBaseLocation", 1064642652, true));
		}

		public string clanBaseLocation {
			get { return _get_clanBaseLocation(); }
		}

		protected string _get_clanBaseLocation() {
			return this._clanBaseLocation;
		}

		protected string _clanBaseLocation;
	}
}
