/*
 * Tests a MapItemState's stateId against fixed strings. The comparison is exact and
 * case-sensitive, and a null stateId matches none of them.
 */
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// The map item states the shared logic names by stateId.
    /// </summary>
    public static class MapItemStateExtensions
    {
        public static bool IsIdle(this MapItemState state)
        {
            return state.stateId == "idle";
        }

        public static bool IsBuilding(this MapItemState state)
        {
            return state.stateId == "building";
        }

        public static bool IsUpgrading(this MapItemState state)
        {
            // The stored id is "upgrade", not "upgrading".
            return state.stateId == "upgrade";
        }

        public static bool IsTraining(this MapItemState state)
        {
            return state.stateId == "training";
        }
    }
}
