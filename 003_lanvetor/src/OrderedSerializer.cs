/// <summary>
/// Haxe serializer that writes the fields of anonymous objects in their fixed key order
/// (DynamicObject_Impl_.orderedKeys), so the same battle always serializes to the same string,
/// whatever order the fields were set in.
/// </summary>
public class OrderedSerializer : global::haxe.Serializer {
	
	public OrderedSerializer() : base() {
	}
	
	
	protected override global::haxe.root.Array<object> fieldsOf(object v) {
		if (( v is global::haxe.lang.DynamicObject )) {
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(v);
		}
		
		return base.fieldsOf(v);
	}
	
}
