using System;

namespace rambo.modules
{
	/// <summary>
	/// The outcome of a condition: met, a count to set, a count to add, or not met.
	/// </summary>
	public class ConditionResult : haxe.lang.ParamEnum
	{
		public ConditionResult(int index, object[] @params) : base(index, @params)
		{
		}

		public static readonly string[] __hx_constructs = new string[] { "Met", "Set", "Add", "NotMet" };

		public static readonly ConditionResult Met = new ConditionResult(0, null);

		public static ConditionResult Set(int count)
		{
			return new ConditionResult(1, new object[] { count });
		}

		public static ConditionResult Add(int count)
		{
			return new ConditionResult(2, new object[] { count });
		}

		public static readonly ConditionResult NotMet = new ConditionResult(3, null);

		public override string getTag()
		{
			return __hx_constructs[this.index];
		}
	}
}
