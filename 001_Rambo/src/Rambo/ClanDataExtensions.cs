using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Rambo.Models;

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

        public static bool IsSecondPeriod(this ClanWarData war)
        {
            return war.stage == "secondPeriod";
        }

        /// <summary>
        /// The time the war ends: the end of the current stage plus the whole duration of every
        /// later stage.
        /// </summary>
        public static long GetWarEndTime(this ClanWarData war, ClanDef_war warDef)
        {
            long time = (long)war.stageEndTime;
            for (int i = ClanManager.WAR_STAGES.IndexOf(war.stage) + 1; i < ClanManager.WAR_STAGES.Count; i++)
            {
                time += (long)warDef.stages[ClanManager.WAR_STAGES[i]].duration;
            }
            return time;
        }
    }
}
