// Stands in for the Haxe runtime (hxcs): base of generated classes; fields not handled by a
// subclass fall back to the .NET members of the object.
namespace haxe.lang
{
	public class HxObject : IHxObject
	{
		public HxObject()
		{
		}

		public HxObject(EmptyObject empty)
		{
		}

		public virtual bool __hx_deleteField(string field, int hash)
		{
			return false;
		}

		public virtual object __hx_lookupField(string field, int hash, bool throwErrors, bool isCheck)
		{
			object v = Runtime.lookupMember(this, field);
			if (v != Runtime.undefined) return v;
			if (isCheck) return Runtime.undefined;
			if (throwErrors) throw HaxeException.wrap("Field not found: " + field);
			return null;
		}

		public virtual double __hx_lookupField_f(string field, int hash, bool throwErrors)
		{
			return Runtime.toDouble(this.__hx_lookupField(field, hash, throwErrors, false));
		}

		public virtual object __hx_lookupSetField(string field, int hash, object @value)
		{
			if (!Runtime.trySetMember(this, field, @value)) throw HaxeException.wrap("Cannot access field for writing: " + field);
			return @value;
		}

		public virtual double __hx_lookupSetField_f(string field, int hash, double @value)
		{
			this.__hx_lookupSetField(field, hash, @value);
			return @value;
		}

		public virtual double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			return this.__hx_lookupSetField_f(field, hash, @value);
		}

		public virtual object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			return this.__hx_lookupSetField(field, hash, @value);
		}

		public virtual object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			return this.__hx_lookupField(field, hash, throwErrors, isCheck);
		}

		public virtual double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			return this.__hx_lookupField_f(field, hash, throwErrors);
		}

		public virtual object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			return Runtime.callMethod(this, field, dynargs, true);
		}

		/// <summary>
		/// Generated classes override either form; each typed form hands on to the plain one.
		/// </summary>
		public virtual object __hx_invokeField(string field, int hash, haxe.root.Array<object> dynargs)
		{
			return this.__hx_invokeField(field, hash, (haxe.root.Array) dynargs);
		}

		public virtual void __hx_getFields(haxe.root.Array baseArr)
		{
		}

		public virtual void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			this.__hx_getFields((haxe.root.Array) baseArr);
		}

		public virtual void __hx_getFields(haxe.root.Array<string> baseArr)
		{
			this.__hx_getFields((haxe.root.Array) baseArr);
		}
	}
}
