using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// When the stored black market lots need a refresh from the shared logic.
    /// </summary>
    public static class BlackMarketStateExtensions
    {
        /// <summary>
        /// The auto-refresh time has come (the shared logic then refreshes for free).
        /// </summary>
        public static bool IsOutdated(this BlackMarketState state, double time)
        {
            return time >= state.autoRefreshTime;
        }

        /// <summary>
        /// The lots were never filled, or one of them is no longer in the definitions.
        /// </summary>
        public static bool IsObsolete(this BlackMarketState state, DefData defs)
        {
            if (state.items == null || defs.blackMarketLots == null)
            {
                return true;
            }

            foreach (string id in state.items.Keys)
            {
                if (!defs.blackMarketLots.ContainsKey(id))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
