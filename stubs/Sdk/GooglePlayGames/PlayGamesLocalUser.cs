// Stands in for Google Play Games for Unity's local user (PlayGamesPlatform.localUser): the signed-in user's friends,
// of whom the stand-in knows none.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public IUserProfile[] friends
        {
            get { return new IUserProfile[0]; }
        }
    }
}
