/*
 * Gives read-only access to a ServerError held by the implementer.
 */
using Elravan.Server;
using Elravan.Utils;


namespace Rambo.Utils
{
	public interface IServerErrorProvider
	{
		ServerError ServerError { get; }
	}

}
