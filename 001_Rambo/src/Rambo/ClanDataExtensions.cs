using lanvetor.rambo.clanData;

namespace Rambo
{
    /// <summary>
    /// The clan war state as the client reads it: a clan is at war while it holds war data, and
    /// the war's stage is one of ClanManager.WAR_STAGES ("scout", "firstPeriod", "secondPeriod").
    /// </summary>
    public static class ClanDataExtensions
    {
        extension(ClanData clan)
        {
            public bool InWar
            {
                get { return clan.war != null; }
            }
        }

        public static bool IsScout(this ClanWarData war)
        {
            return war.stage == "scout";
        }

        public static bool IsFirstPeriod(this ClanWarData war)
        {
            return war.stage == "firstPeriod";
        }
    }
}
