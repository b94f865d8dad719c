// Stands in for the Haxe runtime (hxcs): a function value. Each argument travels in a pair of
// slots, a double and an object; the object slot holds Runtime.undefined when the double is used.
// type 0 functions implement the _o entry points, type 1 the _f ones.
using System.Collections.Generic;

namespace haxe.lang
{
	public class Function : HxObject
	{
		protected readonly int __fn_arity;

		protected readonly int __fn_type;

		public Function(int arity, int type)
		{
			this.__fn_arity = arity;
			this.__fn_type = type;
		}

		private static readonly Dictionary<string, bool> overridden = new Dictionary<string, bool>();

		/// <summary>
		/// Whether the function's class implements the named entry point itself.
		/// </summary>
		private bool implements(string name)
		{
			string key = this.GetType().FullName + ":" + name;
			lock (overridden)
			{
				bool r;
				if (!overridden.TryGetValue(key, out r))
				{
					r = this.GetType().GetMethod(name).DeclaringType != typeof(Function);
					overridden[key] = r;
				}
				return r;
			}
		}

		private object dynamicCall(string fname, object[] args)
		{
			if (!this.implements(fname)) throw HaxeException.wrap("Function not implemented");
			return this.__hx_invokeDynamic(new haxe.root.Array<object>(args));
		}

		private static object arg(double f, object d)
		{
			return d == Runtime.undefined ? (object) f : d;
		}

		public virtual object __hx_invokeDynamic(haxe.root.Array dynArgs)
		{
			int n = dynArgs == null ? 0 : dynArgs.length;
			switch (n)
			{
				case 0: return this.__hx_invoke0_o();
				case 1: return this.__hx_invoke1_o(0.0, dynArgs.__get(0));
				case 2: return this.__hx_invoke2_o(0.0, dynArgs.__get(0), 0.0, dynArgs.__get(1));
				case 3: return this.__hx_invoke3_o(0.0, dynArgs.__get(0), 0.0, dynArgs.__get(1), 0.0, dynArgs.__get(2));
				// Calls with four or more arguments are refused here, while hxcs passes them on.
				default: throw HaxeException.wrap("Too many arguments");
			}
		}

		public virtual object __hx_invoke0_o()
		{
			// The entry point is chosen by checking with reflection what the subclass overrides,
			// and __fn_type is not read here, whereas hxcs dispatches on __fn_type.
			if (this.implements("__hx_invoke0_f")) return this.__hx_invoke0_f();
			return this.dynamicCall("__hx_invokeDynamic", new object[]{});
		}

		public virtual double __hx_invoke0_f()
		{
			return Runtime.toDouble(this.__hx_invoke0_o());
		}

		public virtual object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			if (this.implements("__hx_invoke1_f")) return this.__hx_invoke1_f(__fn_float1, __fn_dyn1);
			return this.dynamicCall("__hx_invokeDynamic", new object[]{arg(__fn_float1, __fn_dyn1)});
		}

		public virtual double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return Runtime.toDouble(this.__hx_invoke1_o(__fn_float1, __fn_dyn1));
		}

		public virtual object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			if (this.implements("__hx_invoke2_f")) return this.__hx_invoke2_f(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2);
			return this.dynamicCall("__hx_invokeDynamic", new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2)});
		}

		public virtual double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			return Runtime.toDouble(this.__hx_invoke2_o(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2));
		}

		public virtual object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			if (this.implements("__hx_invoke3_f")) return this.__hx_invoke3_f(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2, __fn_float3, __fn_dyn3);
			return this.dynamicCall("__hx_invokeDynamic", new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2), arg(__fn_float3, __fn_dyn3)});
		}

		public virtual double __hx_invoke3_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			return Runtime.toDouble(this.__hx_invoke3_o(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2, __fn_float3, __fn_dyn3));
		}
	}
}
