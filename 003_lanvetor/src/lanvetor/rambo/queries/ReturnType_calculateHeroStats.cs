/*
 * Read-only hero stats result: damage and health are read once from a dynamic object as doubles
 * and truncated to int, after which the properties just return the stored values.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.queries
{
	/// <summary>
	/// ReturnType_calculateHeroStats
	/// </summary>
	public  class ReturnType_calculateHeroStats
	{
		public ReturnType_calculateHeroStats(object value)
      {
        _damage = ((int) (Runtime.getField_f(value, "damage", 501518447, true)) );
      
        _health = ((int) (Runtime.getField_f(value, "health", 2097555612, true)) );
      
      }
		
		protected int _damage;
		
		protected int _health;
		
		public int health { get {
				return this._get_health();
			} }
		
		public int damage { get {
				return this._get_damage();
			} }
		
		protected int _get_damage()
		{
			return this._damage;
		}
		
		
		protected int _get_health()
		{
			return this._health;
		}
		
	}
}
