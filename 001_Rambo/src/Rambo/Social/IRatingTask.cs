using Elravan.Common;

namespace Rambo.Social
{
	public partial class PlayerInfoManager
	{
		/// <summary>
		/// A rating or player info request run in the top queues that PlayerInfoManager hands out.
		/// </summary>
		public interface IRatingTask : ITask<IRatingTask>
		{
		}
	}
}
