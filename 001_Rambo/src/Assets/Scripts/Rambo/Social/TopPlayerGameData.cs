/*
 * Pairs a player's game data with an integer place; both are set once by the constructor and
 * cannot be changed from outside the class.
 */
using Rambo.Social;

namespace Assets.Scripts.Rambo.Social
{
    public class TopPlayerGameData
    {
        public TopPlayerGameData(PlayerGameData data, int place)
        {
            PlayerData = data;
            Place = place;
        }

        public PlayerGameData PlayerData { get; private set; }
        public int Place { get; private set; }
    }
}
