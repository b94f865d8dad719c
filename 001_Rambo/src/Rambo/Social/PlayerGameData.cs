/*
 * Holds one player's profile and ranking figures for social lists, filled either from a server
 * player-info result or from local player data. Level is derived from experience through a static
 * converter. SetupLevelConverter must install that converter before Experience is set, or Level
 * keeps its previous value. CompareTo orders players by rating, then experience, then reversed
 * name.
 */
using System;
using Elravan.Common;
using lanvetor.rambo.gameData;
using Rambo.Gui;
using Elravan.Social;
using Rambo.Server;

namespace Rambo.Social
{
    public class PlayerGameData : IComparable<PlayerGameData>
    {
        private static Func<int, int> _expToLevelConverter;

        private int _exp;

        public PlayerGameData()
        {
        }

        public PlayerGameData(string userId, PlayerInfoResult res)
        {
            UserId = userId;
            // Set through the property so that Level is derived here too.
            Experience = res.Experience;
            MapId = res.MapId;
            Name = res.Name;
            Rating = res.Rating;
            FlagId = res.FlagId;
            League = res.League;
            PlayerClanName = null;
            PlayerClanRole = null;
            PlayerClanLogo = 0;
            // Only an "FB" link yields a picture: a 64x64 Facebook Graph picture URL for that id.
            // Otherwise PictureUrl stays null.
            if (res.Links != null && res.Links.ContainsKey("FB"))
            {
                PictureUrl =
                    string.Format("https://graph.facebook.com/{0}/picture?width=64&height=64", res.Links["FB"]);
            }
        }

        public static void SetupLevelConverter(Func<int, int> expToLevelConverter)
        {
            _expToLevelConverter = expToLevelConverter;
        }

        public string UserId { get; set; }
        public SocialPlatform Platform { get; set; }

        public string PictureUrl { get; set; }

        public string MapId { get; set; }

        public string FlagId { get; set; }

        public string Name { get; set; }

        public string PlayerClanName { get; set; }

        public string PlayerClanRole { get; set; }

        public int PlayerClanLogo { get; set; }

        public int Rating { get; set; }

        public int Experience
        {
            get => _exp;
            set
            {
                _exp = value;

                if (_expToLevelConverter != null)
                {
                    Level = _expToLevelConverter(_exp);
                }
            }
        }

        public int Level { get; private set; }

        public int TopPlacementChange { get; set; }
        public bool NewInTop { get; set; }

        public int League { get; set; }

        public virtual void Init(PlayerData playerData)
        {
            Platform = SocialPlatform.FACEBOOK;
            PictureUrl = Elravan.Social.SocialManager.Instance.GetUserPicture(Platform);
            // A null or empty in-game name falls back to the Facebook account name.
            Name = !string.IsNullOrEmpty(playerData.player.name) ? playerData.player.name : Elravan.Social.SocialManager.Instance.GetUserName(Platform);

            UserId = playerData.userId;
            MapId = playerData.primaryMap;
            // A missing rating, experience value or tournament becomes 0.
            Rating = playerData.player.rating ?? 0;
            Experience = playerData.player.exp ?? 0;
            League = playerData.tournament == null ? 0 : playerData.tournament.league;
        }

        /// <summary>
        /// Sorts ascending by rating, then by experience. Ties fall to a negated ordinal name
        /// comparison. With equal rating and experience, "Ann" versus "Bob" gives a positive
        /// result, so Ann sorts after Bob.
        /// </summary>
        public virtual int CompareTo(PlayerGameData other)
        {
            int comparisionResult;

            comparisionResult = Rating.CompareTo(other.Rating);
            if (comparisionResult != 0)
            {
                return comparisionResult;
            }

            comparisionResult = Experience.CompareTo(other.Experience);
            if (comparisionResult != 0)
            {
                return comparisionResult;
            }

            comparisionResult = -String.Compare(Name, other.Name, StringComparison.Ordinal);
            return comparisionResult;
        }
    }
}
