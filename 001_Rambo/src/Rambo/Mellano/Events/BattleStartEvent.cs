/*
 * Describes the start of a battle as an analytics event. It holds the target base, the four hero
 * slots and the clan war and naval context, but no skill or reward fields. AddDDnaParams maps it
 * to a DeltaDNA "missionStarted" GameEvent with the same mission naming as the win and loss
 * events, the hero fields through the inherited AddAllParameters, and the player's current XP read
 * from the shared logic.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;
using Elravan.Social;
using lanvetor;
using lanvetor.rambo.gameData;
using System.Collections.Generic;

namespace Rambo.Mellano.Events
{
    /// <summary>
    /// Marked with MellanoEventType.BattleStart. The class implements only ISquadsDataProvider, not
    /// the battle skill or clan battle interfaces that the win and loss events also implement.
    /// </summary>
    [TalbenoEventType(MellanoEventType.BattleStart)]
    public class BattleStartEvent : TrackEventRequest, ISquadsDataProvider
    {
        [JsonName("is_npc")]
        public bool IsNpc { get; set; }
        [JsonName("base_level")]
        public int BaseLevel { get; set; }
        [JsonName("base_defence_value")]
        public int BaseDefenseValue { get; set; }
        [JsonName("attempt_num")]
        public int AttemptNum { get; set; }
        /// <summary>
        /// A nullable hero id lets an empty slot be told apart from hero id 0. The other per-slot
        /// ints default to 0.
        /// </summary>
        [JsonName("hero1")]
        public int? Hero1 { get; set; }
        [JsonName("hero1_level")]
        public int Hero1Level { get; set; }
        [JsonName("hero1_army")]
        public string Hero1Army { get; set; }
        [JsonName("hero1_amt")]
        public int Hero1Amt { get; set; }
        [JsonName("hero2")]
        public int? Hero2 { get; set; }
        [JsonName("hero2_level")]
        public int Hero2Level { get; set; }
        [JsonName("hero2_army")]
        public string Hero2Army { get; set; }
        [JsonName("hero2_amt")]
        public int Hero2Amt { get; set; }
        [JsonName("hero3")]
        public int? Hero3 { get; set; }
        [JsonName("hero3_level")]
        public int Hero3Level { get; set; }
        [JsonName("hero3_army")]
        public string Hero3Army { get; set; }
        [JsonName("hero3_amt")]
        public int Hero3Amt { get; set; }
        [JsonName("hero4")]
        public int? Hero4 { get; set; }
        [JsonName("hero4_level")]
        public int Hero4Level { get; set; }
        [JsonName("hero4_army")]
        public string Hero4Army { get; set; }
        [JsonName("hero4_amt")]
        public int Hero4Amt { get; set; }
        [JsonName("object_type")]
        public string ObjectType { get; set; }
        /// <summary>
        /// Used only for missionName in this class. A null value gives "-True" or "-False".
        /// </summary>
        [JsonName("defence_user_id")]
        public string DefenceUserId { get; set; }
        [JsonName("clanwar_id")]
        public string UniqueClanWarId { get; set; }
        [JsonName("naval_id")]
        public string NavalId { get; set; }
        [JsonName("naval_hq")]
        public int NavalHq { get; set; }
        [JsonName("war_day")]
        public string WarDay { get; set; }
        [JsonName("hero1_army_upgrade")]
        public int Hero1ArmyUpgrade { get; set; }
        [JsonName("hero2_army_upgrade")]
        public int Hero2ArmyUpgrade { get; set; }
        [JsonName("hero3_army_upgrade")]
        public int Hero3ArmyUpgrade { get; set; }
        [JsonName("hero4_army_upgrade")]
        public int Hero4ArmyUpgrade { get; set; }
        [JsonName("hero1_fusion")]
        public int Hero1Fusion { get; set; }
        [JsonName("hero2_fusion")]
        public int Hero2Fusion { get; set; }
        [JsonName("hero3_fusion")]
        public int Hero3Fusion { get; set; }
        [JsonName("hero4_fusion")]
        public int Hero4Fusion { get; set; }
        [JsonName("mana_amt")]
        public int ManaAmt { get; set; }

        /// <summary>
        /// The start counterpart of "missionCompleted" and "missionFailed" in the battle result
        /// events.
        /// </summary>
        public override string DDnaEventName()
        {
            return "missionStarted";
        }

        public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams)
        {
            // Written as separate calls rather than chained; the effect on gameEvent is the same
            // as in the chained form used by the result events.
            gameEvent.AddParam("isTutorial", false);
            gameEvent.AddParam("missionName", DefenceUserId + "-" + IsNpc);
            // The set lists only the hero keys, in the same lowercase, underscore-free form,
            // because this event has no skill, reward or progress properties.
            AddAllParameters(gameEvent, new HashSet<string>()
            {
                "hero1",
                "hero1level",
                "hero1army",
                "hero1amt",
                "hero2",
                "hero2level",
                "hero2army",
                "hero2amt",
                "hero3",
                "hero3level",
                "hero3army",
                "hero3amt",
                "hero4",
                "hero4level",
                "hero4army",
                "hero4amt",
                "hero1armyupgrade",
                "hero2armyupgrade",
                "hero3armyupgrade",
                "hero4armyupgrade",
                "hero1fusion",
                "hero2fusion",
                "hero3fusion",
                "hero4fusion"
            });
            // XP is taken from the live game state when the event is built, not stored on the
            // event. logic, its Data and the player object must therefore be non-null here, or the
            // access throws.
            gameEvent.AddParam("userXP", logic.Data.self.player.exp);
        }
    }
}
