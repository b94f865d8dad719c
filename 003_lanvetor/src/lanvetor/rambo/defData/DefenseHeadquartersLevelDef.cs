/*
 * Extends a headquarters level definition with a required integer "damage". The raw number is
 * truncated toward zero, so 12.7 becomes 12.
 */
namespace lanvetor.rambo.defData {
	public class DefenseHeadquartersLevelDef : HeadquartersLevelDef {
		public DefenseHeadquartersLevelDef(object value) : base(value) {
			this._damage = ((int) (haxe.lang.Runtime.getField_f(value, "damage", 501518447, true)) );
		}
		
		protected int _damage;
		
		public int damage {
			get { return this._get_damage(); }
		}
		
		protected int _get_damage() {
			return this._damage;
		}
		
	}
}
