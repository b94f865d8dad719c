namespace Elravan.Social
{
	/// <summary>
	/// The code under which the server keeps a player's link to each social platform.
	/// </summary>
	public static class LinkCodes
	{
		/// <summary>
		/// Null for a platform that has no links.
		/// </summary>
		public static string Get(SocialPlatform platform)
		{
			switch (platform)
			{
				case SocialPlatform.Facebook:
					return "FB";
				case SocialPlatform.GoogleServices:
					return "GP";
				case SocialPlatform.GameCenter:
					return "GC";
				case SocialPlatform.Vk:
					return "VK";
				default:
					return null;
			}
		}
	}
}
