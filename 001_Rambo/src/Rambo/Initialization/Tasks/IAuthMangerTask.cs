/*
 * A loading task that also exposes an IAuthManager.
 */
using Elravan.Auth;
using Elravan.Common;

namespace Rambo.Initialization.Tasks
{
	public interface IAuthMangerTask : ITask<ILoadingTask>, ILoadingTask
	{
		IAuthManager AuthManager
		{
			get;
		}

	}
}
