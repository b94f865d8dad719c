/*
 * Pairs a requesting player's data with the message string given with it; ToString writes name,
 * picture URL, experience, rating and message on tab-indented lines.
 */
using Rambo.Clans.Data;
using Rambo.Social;

namespace Rambo.Clans.Data {
    
    public class ClanRequesterData {
        
        public ClanRequesterData(PlayerGameData playerData, string message) {
            PlayerData = playerData;
            Message = message;
        }

        public PlayerGameData PlayerData { get; private set; }

        public string Message { get; private set; }

        public override string ToString() {
            return string.Format("\t{0}\n\t{1}\n\tExp:{2}\n\tRating: {3}\n\tMessage: {4}",
                PlayerData.Name, PlayerData.PictureUrl, PlayerData.Experience, PlayerData.Rating, Message);
        }
    }
}
