/*
 * Service handler contract that adds storing a result object to useResult.
 */
using haxe.root;
using haxe.lang;
namespace rambo
{
	public interface IRamboServiceHandler : IHxObject, elravan.core.IServiceHandler
	{
		void storeResult(object result);
		
	}
}
