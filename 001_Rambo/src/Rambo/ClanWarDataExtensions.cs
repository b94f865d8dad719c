using System.Linq;
using Rambo.Models;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo
{
    /// <summary>
    /// Reads of a clan war's stage: the war runs through ClanManager.WAR_STAGES in order (scout, first
    /// period, second period), each lasting its def duration, and the current one ends at stageEndTime.
    /// </summary>
    public static class ClanWarDataExtensions
    {
        public static bool IsScout(this ClanWarData war)
        {
            return war.stage == ClanManager.WAR_STAGES[0];
        }

        public static bool IsSecondPeriod(this ClanWarData war)
        {
            return war.stage == ClanManager.WAR_STAGES[2];
        }

        /// <summary>
        /// The time the war ends: the end of the current stage plus the duration of every later stage.
        /// </summary>
        public static long GetWarEndTime(this ClanWarData war, ClanDef_war def)
        {
            var later = ClanManager.WAR_STAGES.Skip(ClanManager.WAR_STAGES.IndexOf(war.stage) + 1);
            return (long)(war.stageEndTime + later.Sum(stage => def.stages[stage].duration));
        }
    }
}
