/*
 * Builds a quest definition from a raw record. It holds a required ConditionDef, an array of
 * MissionQuestLevelDef entries in source order, an optional long description, and a required short
 * description and weight.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionQuestDef
	{
		public MissionQuestDef(object value)
		{
			// The condition is parsed first by handing the nested object straight to the
			// ConditionDef constructor.
			_condition = new ConditionDef(Runtime.getField(value, "condition", 2083776923, true));
			Array source = (Array) (Runtime.getField(value, "levels", 609205871, true));
			int index = source.length;
			MissionQuestLevelDef[] items = new MissionQuestLevelDef[index];
			while ((index--) > 0)
			{
				items[index] = new MissionQuestLevelDef(source.__get(index));
			}
			_levels = items;
			// longDesc stays null when the key is missing; shortDesc, just below, is always read.
			if (Reflect.hasField(value, "longDesc"))
			{
				_longDesc = Runtime.toString(Runtime.getField(value, "longDesc", 534617581, true));
			}
			_shortDesc = Runtime.toString(Runtime.getField(value, "shortDesc", 321453293, true));
			// The cast to int truncates a fractional weight toward zero.
			_weight = (int) (Runtime.getField_f(value, "weight", 27685240, true));
		}

		public int weight
		{
			get { return _get_weight();}
		}

		public string shortDesc
		{
			get { return _get_shortDesc();}
		}

		public string longDesc
		{
			get { return _get_longDesc();}
		}

		public MissionQuestLevelDef[] levels
		{
			get { return _get_levels();}
		}

		public ConditionDef condition
		{
			get { return _get_condition();}
		}

		protected ConditionDef _condition;

		protected MissionQuestLevelDef[] _levels;

		protected string _longDesc;

		protected string _shortDesc;

		protected int _weight;

		protected ConditionDef _get_condition()
		{
			return _condition;
		}

		protected MissionQuestLevelDef[] _get_levels()
		{
			return _levels;
		}

		protected string _get_longDesc()
		{
			return _longDesc;
		}

		protected string _get_shortDesc()
		{
			return _shortDesc;
		}

		protected int _get_weight()
		{
			return _weight;
		}
	}
}
