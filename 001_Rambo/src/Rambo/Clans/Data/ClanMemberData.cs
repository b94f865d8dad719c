/*
 * Pairs a player's data with their clan role for member lists.
 */
using Rambo.Clan;
using Rambo.Social;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Clans.Data
{
    public class ClanMemberData : System.IComparable<ClanMemberData> {

        public ClanMemberData(PlayerGameData playerData, ClanMemberRole role) {
            PlayerData = playerData;
            Role = role;
        }

        public PlayerGameData PlayerData { get; private set; }

        public int Place { get; set; }

        public ClanMemberRole Role { get; private set; }

        /// <summary>
        /// Orders by role first, where a higher rank compares greater, then by rating ascending. An
        /// ascending sort therefore puts the lowest-ranked, lowest-rated members first and the
        /// Leader last.
        /// </summary>
        public int CompareTo(ClanMemberData other) {
            var result = Role.CompareTo(other.Role);
            if (result != 0)
                return result;
            return PlayerData.Rating.CompareTo(other.PlayerData.Rating);
        }

        public override string ToString() {
            return string.Format("\t{0}\n\t{1}\n\tExp:{2}\n\tRating: {3}\n\tRole: {4}",
                PlayerData.Name, PlayerData.PictureUrl, PlayerData.Experience, PlayerData.Rating, Role);
        }
    }
}
