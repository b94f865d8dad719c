using System;
using System.Collections.Generic;

namespace Elravan.Social
{
	/// <summary>
	/// The social services of the build behind one face: sign-in, profile, friends, invites,
	/// permissions and achievements, each asked per platform.
	/// </summary>
	public interface ISocialManager
	{
		event Action Initialized;
		event Action<SocialPlatform> LoggedIn;
		event Action<SocialPlatform> LoggedOut;
		event Action<SocialPlatform> FriendsLoaded;
		event Action<SocialPlatform, object> FriendsInvited;

		List<SocialPlatform> Platforms { get; }

		/// <summary>
		/// Per platform, each friend's social id to the game user id.
		/// </summary>
		Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap { get; }

		void Init();
		void Uninit();

		void Login(SocialPlatform platform, bool allowUiLogin);
		void Logout(SocialPlatform platform);
		void LoadFriends(SocialPlatform platform);
		void InviteFriends(SocialPlatform platform);

		bool IsLoggedIn(SocialPlatform platform);
		string GetId(SocialPlatform platform);
		string GetUserName(SocialPlatform platform);
		string GetUserEmail(SocialPlatform platform);
		string GetUserPicture(SocialPlatform platform);

		void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete);
		bool CheckPermission(SocialPlatform platform, string permissionId);
		void GetAccessToken(SocialPlatform platform, Action<object> onComplete);

		IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform);

		void ReportAchievement(string id, uint level, float progress);
		void ReportAchievement(SocialPlatform platform, string id, uint level, float progress);
		void ShowAchievementsUi(SocialPlatform platform);
		void ResetAchievements(SocialPlatform platform);
		void ResetAchievements();

		void SendRequest(SocialPlatform platform, params object[] data);
	}
}
