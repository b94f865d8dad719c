/*
 * Pairs an advice text, made of the required strings desc and longDesc, with its trigger
 * conditions, which are parsed straight away into AdviceConditionDef.
 */
namespace lanvetor.rambo.defData {
	public class AdviceDef {
		protected lanvetor.rambo.defData.AdviceConditionDef _condition;
		protected string _desc;
		protected string _longDesc;
		public AdviceDef(object value) {
			// condition is read without a presence check; the nested object then decides for
			// itself which of its own keys are present.
			_condition = new lanvetor.rambo.defData.AdviceConditionDef(haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
			_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			_longDesc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "longDesc", 534617581, true));
		}
		public string longDesc {
			get {
				return _get_longDesc();
			}
		}
		public string desc {
			get {
				return _get_desc();
			}
		}
		public lanvetor.rambo.defData.AdviceConditionDef condition {
			get {
				return _get_condition();
			}
		}
		protected lanvetor.rambo.defData.AdviceConditionDef _get_condition() {
			return _condition;
		}
		protected string _get_desc() {
			return _desc;
		}
		protected string _get_longDesc() {
			return _longDesc;
		}
	}
}
