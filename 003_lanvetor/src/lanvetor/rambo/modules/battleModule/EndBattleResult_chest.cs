namespace lanvetor.rambo.modules.battleModule {
	/// <summary>
	/// A chest or consumable won in battle: its id and how many.
	/// </summary>
	public class EndBattleResult_chest {
		public EndBattleResult_chest(object value) {
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
		}
		
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
		protected string _id;
		
		protected int _count;
		
	}
}
