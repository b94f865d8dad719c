using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Stores an NPC's name and its level, both read without a presence check; the level is cast to
	/// int, which drops any fraction.
	/// </summary>
	public class NpcBaseDef
	{
		public NpcBaseDef(object value)
		{
			_level = (int) (Runtime.getField_f(value, "level", 1919096196, true));
			_name = Runtime.toString(Runtime.getField(value, "name", 1224700491, true));
		}

		public string name
		{
			get { return _get_name();}
		}

		public int level
		{
			get { return _get_level();}
		}

		protected int _level;

		protected string _name;

		protected int _get_level()
		{
			return _level;
		}

		protected string _get_name()
		{
			return _name;
		}
	}
}
