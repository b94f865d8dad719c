/*
 * Read-only result pairing a level, read as a double and truncated to int, with a maxLevel flag
 * converted by Runtime.toBool; both are set only in the constructor.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.queries
{
	/// <summary>
	/// ReturnType_getMaxHeroLevel
	/// </summary>
	public  class ReturnType_getMaxHeroLevel
	{
		public ReturnType_getMaxHeroLevel(object value)
      {
        _level = ((int) (Runtime.getField_f(value, "level", 1919096196, true)) );
      
        _maxLevel = Runtime.toBool(Runtime.getField(value, "maxLevel", 478177344, true));
      
      }
		
		protected int _level;
		
		protected bool _maxLevel;
		
		public bool maxLevel { get {
				return this._get_maxLevel();
			} }
		
		public int level { get {
				return this._get_level();
			} }
		
		protected int _get_level()
		{
			return this._level;
		}
		
		
		protected bool _get_maxLevel()
		{
			return this._maxLevel;
		}
		
	}
}
