/*
 * Exposes a ProcessingQueue, the type IPayment.Setup takes.
 */
using Elravan.Server;

namespace Rambo.Initialization.Tasks
{
	public interface IProcessingProvider
	{
		ProcessingQueue ProcessingQueue
		{
			get;
		}

	}
}
