using System;

namespace rambo.modules
{
	/// <summary>
	/// The direction of a resource change in analytics records.
	/// </summary>
	public class ResourceChangeType : haxe.lang.Enum
	{
		public ResourceChangeType(int index) : base(index)
		{
		}

		public static readonly string[] __hx_constructs = new string[] { "Spend", "Receive" };

		public static readonly ResourceChangeType Spend = new ResourceChangeType(0);

		public static readonly ResourceChangeType Receive = new ResourceChangeType(1);

		public override string getTag()
		{
			return __hx_constructs[this.index];
		}
	}
}
