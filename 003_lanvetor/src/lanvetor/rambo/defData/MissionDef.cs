/*
 * Turns a loosely typed mission record into a read-only MissionDef. The constructor reads each key
 * once and converts plain values with Runtime helpers. Nested records go to the MissionStageDef,
 * RestrictionsDef and ConditionDef constructors, so building one mission builds its whole stage
 * and condition tree. Keys checked with Reflect.hasField are optional and leave their field null
 * when absent, while name, queue, type and weight are read without a check. Each public property
 * returns its field through a protected getter, so callers get the same array and dictionary
 * instances the object holds.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionDef
	{
		public MissionDef(object value)
		{
			// Because duration is a nullable double, a missing key stays null, so callers can tell
			// "not set" apart from zero.
			if (Reflect.hasField(value, "duration"))
			{
				_duration = Runtime.toDouble(Runtime.getField(value, "duration", 344854356, true));
			}
			if (Reflect.hasField(value, "endDialog"))
			{
				object dialogSource = Runtime.getField(value, "endDialog", 1897222915, true);
				// Copies every field of the endDialog object into a string-to-string map,
				// converting each value with Runtime.toString; Dictionary.Add throws if a key
				// repeats.
				Dictionary<string, string> dialogMap = new Dictionary<string, string>();
				int keyIndex = 0;
				Array keys = Reflect.fields(dialogSource);
				while (keyIndex < keys.length)
				{
					string key = Runtime.toString(keys.__get(keyIndex++));
					dialogMap.Add(key, Runtime.toString(Reflect.field(dialogSource, key)));
				}
				_endDialog = dialogMap;
			}
			_name = Runtime.toString(Runtime.getField(value, "name", 1224700491, true));
			Array queueSource = (Array) (Runtime.getField(value, "queue", 1575652753, true));
			// The array is filled from the last index down, and slot i always receives source
			// element i, so order is kept: with 3 stages the loop writes indexes 2, 1, 0.
			int queueIndex = queueSource.length;
			MissionStageDef[] queueItems = new MissionStageDef[queueIndex];
			while ((queueIndex--) > 0)
			{
				queueItems[queueIndex] = new MissionStageDef(queueSource.__get(queueIndex));
			}
			_queue = queueItems;
			if (Reflect.hasField(value, "restriction"))
			{
				_restriction = new RestrictionsDef(Runtime.getField(value, "restriction", 996864012, true));
			}
			// When the key is absent, startConditions stays null rather than becoming an empty
			// array, so callers must check for null before iterating.
			if (Reflect.hasField(value, "startConditions"))
			{
				Array conditionSource = (Array) (Runtime.getField(value, "startConditions", 1702036858, true));
				int conditionIndex = conditionSource.length;
				ConditionDef[] conditionItems = new ConditionDef[conditionIndex];
				while ((conditionIndex--) > 0)
				{
					conditionItems[conditionIndex] = new ConditionDef(conditionSource.__get(conditionIndex));
				}
				_startConditions = conditionItems;
			}
			_type = Runtime.toString(Runtime.getField(value, "type", 1292432058, true));
			// The weight value is cast to int, which drops any fractional part toward zero, so 2.9
			// becomes 2.
			_weight = (int) (Runtime.getField_f(value, "weight", 27685240, true));
		}

		public int weight
		{
			get { return _get_weight();}
		}

		public string type
		{
			get { return _get_type();}
		}

		public ConditionDef[] startConditions
		{
			get { return _get_startConditions();}
		}

		public RestrictionsDef restriction
		{
			get { return _get_restriction();}
		}

		public MissionStageDef[] queue
		{
			get { return _get_queue();}
		}

		public string name
		{
			get { return _get_name();}
		}

		public Dictionary<string, string> endDialog
		{
			get { return _get_endDialog();}
		}

		public double ? duration
		{
			get { return _get_duration();}
		}

		protected double ? _duration;

		protected Dictionary<string, string> _endDialog;

		protected string _name;

		protected MissionStageDef[] _queue;

		protected RestrictionsDef _restriction;

		protected ConditionDef[] _startConditions;

		protected string _type;

		protected int _weight;

		protected double ? _get_duration()
		{
			return _duration;
		}

		protected Dictionary<string, string> _get_endDialog()
		{
			return _endDialog;
		}

		protected string _get_name()
		{
			return _name;
		}

		protected MissionStageDef[] _get_queue()
		{
			return _queue;
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}

		protected ConditionDef[] _get_startConditions()
		{
			return _startConditions;
		}

		protected string _get_type()
		{
			return _type;
		}

		protected int _get_weight()
		{
			return _weight;
		}
	}
}
