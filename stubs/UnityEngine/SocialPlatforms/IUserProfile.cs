// Stand-in for Unity's UnityEngine.SocialPlatforms.IUserProfile.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		UnityEngine.Texture2D image { get; }
	}
}
