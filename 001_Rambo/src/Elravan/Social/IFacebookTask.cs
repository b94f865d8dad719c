using Elravan.Common;

namespace Elravan.Social
{
	public partial class SocialManager
	{
		private partial class FacebookProvider
		{
			/// <summary>
			/// A call to the Facebook API run as a task (the achievement reads and posts).
			/// </summary>
			private interface IFacebookTask : ITask<IFacebookTask>
			{
			}
		}
	}
}
