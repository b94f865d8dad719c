using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Holds only the view string read from the record's view key.
	/// </summary>
	public class NpcDef
	{
		public NpcDef(object value)
		{
			_view = Runtime.toString(Runtime.getField(value, "view", 1313813093, true));
		}

		public string view
		{
			get { return _get_view();}
		}

		protected string _view;

		protected string _get_view()
		{
			return _view;
		}
	}
}
