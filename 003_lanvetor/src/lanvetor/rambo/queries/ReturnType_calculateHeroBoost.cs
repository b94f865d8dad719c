/*
 * Read-only result of a hero boost query: cost, newExp and newLevel are each read from a dynamic
 * object as a double and cast to int, so 12.7 is stored as 12. There are no setters or events, so
 * the values never change after construction.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.queries
{
	/// <summary>
	/// ReturnType_calculateHeroBoost
	/// </summary>
	public  class ReturnType_calculateHeroBoost
	{
		public ReturnType_calculateHeroBoost(object value)
      {
        _cost = ((int) (Runtime.getField_f(value, "cost", 1103412813, true)) );
      
        _newExp = ((int) (Runtime.getField_f(value, "newExp", 1905750045, true)) );
      
        _newLevel = ((int) (Runtime.getField_f(value, "newLevel", 363682052, true)) );
      
      }
		
		protected int _cost;
		
		protected int _newExp;
		
		protected int _newLevel;
		
		public int newLevel { get {
				return this._get_newLevel();
			} }
		
		public int newExp { get {
				return this._get_newExp();
			} }
		
		public int cost { get {
				return this._get_cost();
			} }
		
		protected int _get_cost()
		{
			return this._cost;
		}
		
		
		protected int _get_newExp()
		{
			return this._newExp;
		}
		
		
		protected int _get_newLevel()
		{
			return this._newLevel;
		}
		
	}
}
