// Stands in for the Haxe runtime (hxcs): a method bound to its object, called by name.
namespace haxe.lang
{
	public class Closure : Function
	{
		public readonly object obj;

		public readonly string field;

		public readonly int hash;

		public Closure(object obj, string field, int hash) : base(-1, -1)
		{
			this.obj = obj;
			this.field = field;
			this.hash = hash;
			FieldLookup.register(field, hash);
		}

		public override object __hx_invokeDynamic(haxe.root.Array dynArgs)
		{
			return Runtime.callField(this.obj, this.field, this.hash, dynArgs);
		}

		public override bool Equals(object o)
		{
			Closure c = o as Closure;
			return c != null && ReferenceEquals(c.obj, this.obj) && c.hash == this.hash;
		}

		public override int GetHashCode()
		{
			return (this.obj == null ? 0 : this.obj.GetHashCode()) ^ this.hash;
		}
	}
}
