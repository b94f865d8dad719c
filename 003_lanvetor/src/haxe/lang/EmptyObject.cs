using haxe.root;
using haxe.lang;
namespace haxe.lang
{
	/// <summary>
	/// EmptyObject
	/// </summary>
	public enum  EmptyObject
	{
		/// <summary>
		/// Sole member of this enum.
		/// </summary>
		EMPTY
	}
}
