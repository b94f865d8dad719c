// Stands in for the Haxe runtime (hxcs): base of generated enums; a case is its index.
namespace haxe.lang
{
	public class Enum : HxObject
	{
		public readonly int index;

		public Enum(int index)
		{
			this.index = index;
		}

		public virtual string getTag()
		{
			return this.index.ToString();
		}

		public virtual haxe.root.Array getParams()
		{
			return new haxe.root.Array<object>();
		}

		public override string ToString()
		{
			return this.getTag();
		}

		public override bool Equals(object obj)
		{
			Enum other = obj as Enum;
			if (other == null || other.GetType() != this.GetType() || other.index != this.index) return false;
			haxe.root.Array a = this.getParams();
			haxe.root.Array b = other.getParams();
			int la = a == null ? 0 : a.length;
			int lb = b == null ? 0 : b.length;
			if (la != lb) return false;
			for (int i = 0; i < la; i++)
			{
				if (!Runtime.eq(a.__get(i), b.__get(i))) return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return this.GetType().GetHashCode() * 31 + this.index;
		}
	}
}
