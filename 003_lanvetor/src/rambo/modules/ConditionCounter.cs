using haxe.lang;

namespace rambo.modules
{
	/// <summary>
	/// Condition callback that sets or adds to a single count and goes on.
	/// </summary>
	public class ConditionCounter : Function
	{
		public int[] count;

		public ConditionCounter(int[] count) : base(1, 0)
		{
			this.count = count;
		}

		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			ConditionResult result = (ConditionResult)__fn_dyn1;
			if (result.index == 1)
				count[0] = Runtime.toInt(result.@params[0]);
			else if (result.index == 2)
				count[0] += Runtime.toInt(result.@params[0]);
			return true;
		}
	}
}
