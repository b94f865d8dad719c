// Stands in for the Haxe runtime (hxcs): an anonymous object, its fields kept sorted by name hash
// (object values and double values apart, as the generated literals give them).
using System.Collections.Generic;
using System.Text;

namespace haxe.lang
{
	public class DynamicObject : HxObject
	{
		private readonly SortedList<int, object> __hx_dynamics = new SortedList<int, object>();

		private readonly SortedList<int, double> __hx_dynamics_f = new SortedList<int, double>();

		public DynamicObject()
		{
		}

		public DynamicObject(int[] hashes, object[] values, int[] fHashes, double[] fValues)
		{
			for (int i = 0; i < hashes.Length; i++)
			{
				this.__hx_dynamics[hashes[i]] = values[i];
			}
			for (int i = 0; i < fHashes.Length; i++)
			{
				this.__hx_dynamics_f[fHashes[i]] = fValues[i];
			}
		}

		public override bool __hx_deleteField(string field, int hash)
		{
			return this.__hx_dynamics.Remove(hash) | this.__hx_dynamics_f.Remove(hash);
		}

		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			object v;
			if (this.__hx_dynamics.TryGetValue(hash, out v)) return v;
			double d;
			if (this.__hx_dynamics_f.TryGetValue(hash, out d)) return d;
			return isCheck ? Runtime.undefined : null;
		}

		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			double d;
			if (this.__hx_dynamics_f.TryGetValue(hash, out d)) return d;
			object v;
			if (this.__hx_dynamics.TryGetValue(hash, out v)) return Runtime.toDouble(v);
			return 0.0;
		}

		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			FieldLookup.register(field, hash);
			this.__hx_dynamics_f.Remove(hash);
			this.__hx_dynamics[hash] = @value;
			return @value;
		}

		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			FieldLookup.register(field, hash);
			this.__hx_dynamics.Remove(hash);
			this.__hx_dynamics_f[hash] = @value;
			return @value;
		}

		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			Function f = this.__hx_getField(field, hash, true, false, false) as Function;
			if (f == null) throw HaxeException.wrap("Field " + field + " is not a function");
			return f.__hx_invokeDynamic(dynargs);
		}

		/// <summary>
		/// Field names in hash order; a field whose name never passed through the runtime is left out.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			foreach (int h in this.allHashes())
			{
				string name = FieldLookup.lookupHash(h);
				if (name != null) baseArr.push(name);
			}
		}

		private List<int> allHashes()
		{
			List<int> r = new List<int>(this.__hx_dynamics.Keys);
			r.AddRange(this.__hx_dynamics_f.Keys);
			r.Sort();
			return r;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{ ");
			bool first = true;
			foreach (int h in this.allHashes())
			{
				if (!first) sb.Append(", ");
				first = false;
				sb.Append(FieldLookup.lookupHash(h) ?? h.ToString()).Append(" : ");
				sb.Append(haxe.root.Std.@string(this.__hx_getField(null, h, false, false, false)));
			}
			return sb.Append(" }").ToString();
		}
	}
}
