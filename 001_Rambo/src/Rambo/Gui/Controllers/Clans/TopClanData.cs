/*
 * Holds one clan and its place in a top list. Only ClanData and Place are assigned in this class,
 * so TopPlacementChange stays 0 and NewInTop stays false.
 */
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans
{
    public class TopClanData
    {
        public TopClanData(ClanDataBase data, int place)
        {
            ClanData = data;
            Place = place;
        }

        public ClanDataBase ClanData { get; private set; }

        public int Place { get; private set; }

        public int TopPlacementChange { get; private set; }

        public bool NewInTop { get; private set; }
    }
}
