using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Level of the builders base with the number of builders it holds.
	/// </summary>
	public class BuildersBaseLevelDef : MapItemLevelDef {
		public BuildersBaseLevelDef(object value) : base(value) {
			this._maxBuilders = haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "maxBuilders", 1233840060, true));
		}
		
		protected int _maxBuilders;
		
		public int maxBuilders {
			get { return this._get_maxBuilders(); }
		}
		
		protected int _get_maxBuilders() {
			return this._maxBuilders;
		}
		
		
	}
}
