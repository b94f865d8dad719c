/*
 * Contract for a Haxe object that receives a result id and a time value.
 */
using haxe.root;
using haxe.lang;
namespace elravan.core
{
	public interface IServiceHandler : IHxObject
	{
		void useResult(string id, double time);
		
	}
}
