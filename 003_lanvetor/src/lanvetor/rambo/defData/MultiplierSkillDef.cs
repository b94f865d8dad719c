using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Skill multiplier list; entries keep their source order and are converted to double.
	/// </summary>
	public class MultiplierSkillDef
	{
		public MultiplierSkillDef(object value)
		{
			Array source = (Array) (Runtime.getField(value, "multiplier", 18409345, true));
			int index = source.length;
			double[] items = new double[index];
			while ((index--) > 0)
			{
				items[index] = Runtime.toDouble(source.__get(index));
			}
			_multiplier = items;
		}

		public double[] multiplier
		{
			get { return _get_multiplier();}
		}

		protected double[] _multiplier;

		protected double[] _get_multiplier()
		{
			return _multiplier;
		}
	}
}
