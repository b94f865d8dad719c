/*
 * Holds a required list of integers from the addition array, converted one by one with toInt into
 * an int array in source order; an empty source gives an empty array.
 */
namespace lanvetor.rambo.defData {
	public class AdditionSkillDef {
		protected int[] _addition;
		public AdditionSkillDef(object value) {
			haxe.root.Array list = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "addition", 675245308, true)) );
			int next = 0;
			int count = list.length;
			int[] result = new int[count];
			while (next < count) {
				int i = next++;
				result[i] = haxe.lang.Runtime.toInt(list.__get(i));
			}
			_addition = result;
		}
		public int[] addition {
			get {
				return _get_addition();
			}
		}
		protected int[] _get_addition() {
			return _addition;
		}
	}
}
