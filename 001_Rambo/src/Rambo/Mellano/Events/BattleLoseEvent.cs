/*
 * Describes a lost battle as an analytics event. The properties carry the battle's context: the
 * attacked base and its owner, up to four hero slots with their armies, upgrades and fusions, clan
 * war and naval fields, and the skills used with their amounts and levels. JsonFx writes the
 * properties under their JsonName keys. AddDDnaParams separately turns the same object into a
 * DeltaDNA "missionFailed" GameEvent: fixed mission fields, then the inherited AddAllParameters,
 * then destroy progress added by hand.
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
    /// The attribute links the class to the BattleLose value of MellanoEventType. Every property
    /// below needs its JsonName, because that key is what the serialized event carries, not the C#
    /// property name.
    /// </summary>
    [TalbenoEventType(MellanoEventType.BattleLose)]
    public class BattleLoseEvent : TrackEventRequest, IBattleSkillData, IClanBattleEvent, ISquadsDataProvider
    {
        /// <summary>
        /// Feeds the suffix of missionName in AddDDnaParams, so it reads "True" or "False" there.
        /// </summary>
        [JsonName("is_npc")]
        public bool IsNpc { get; set; }
        [JsonName("base_level")]
        public int BaseLevel { get; set; }
        [JsonName("base_defence_value")]
        public int BaseDefenseValue { get; set; }
        [JsonName("attempt_num")]
        public int AttemptNum { get; set; }
        /// <summary>
        /// Each hero id is nullable, so a slot can be left without a hero. The slot's level, army
        /// amount, upgrade and fusion fields are plain ints that stay at 0 unless set.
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
        /// Combined with IsNpc to build missionName. If it is null, the C# concatenation treats it
        /// as empty and yields "-False" or "-True".
        /// </summary>
        [JsonName("defence_user_id")]
        public string DefenceUserId { get; set; }
        [JsonName("clanwar_id")]
        public string UniqueClanWarId { get; set; }
        [JsonName("war_day")]
        public string WarDay { get; set; }
        [JsonName("war_points")]
        public int WarPoints { get; set; }
        [JsonName("naval_id")]
        public string NavalId { get; set; }
        [JsonName("naval_hq")]
        public int NavalHq { get; set; }
        /// <summary>
        /// Kept as a float in the JSON payload. In the DeltaDNA event it becomes a truncated whole
        /// percentage, shown in AddDDnaParams.
        /// </summary>
        [JsonName("destroy_progress")]
        public float DestroyProgress { get; set; }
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
        [JsonName("artillery_amt")]
        public int ArtilleryAmt { get; set; }
        [JsonName("artillery_level")]
        public int ArtilleryLevel { get; set; }
        [JsonName("napalm_amt")]
        public int NapalmAmt { get; set; }
        [JsonName("napalm_level")]
        public int NapalmLevel { get; set; }
        [JsonName("freeze_amt")]
        public int FreezeAmt { get; set; }
        [JsonName("freeze_level")]
        public int FreezeLevel { get; set; }
        [JsonName("medkit_amt")]
        public int MedkitAmt { get; set; }
        [JsonName("medkit_level")]
        public int MedkitLevel { get; set; }
        /// <summary>
        /// Flares have two counts, one per target kind, but a single FlareLevel shared by both.
        /// </summary>
        [JsonName("flare_amt_one")]
        public int FlareAmtOne { get; set; }
        [JsonName("flare_amt_all")]
        public int FlareAmtAll { get; set; }
        [JsonName("flare_level")]
        public int FlareLevel { get; set; }
        [JsonName("smoke_amt")]
        public int SmokeAmt { get; set; }
        [JsonName("smoke_level")]
        public int SmokeLevel { get; set; }
        [JsonName("enrage_amt")]
        public int EnrageAmt { get; set; }
        [JsonName("enrage_level")]
        public int EnrageLevel { get; set; }
        [JsonName("paratroopers_amt")]
        public int ParatroopersAmt { get; set; }
        [JsonName("paratrooper_level")]
        public int ParatrooperLevel { get; set; }

        /// <summary>
        /// Names the DeltaDNA event that AddDDnaParams fills; a lost battle is reported as a failed
        /// mission.
        /// </summary>
        public override string DDnaEventName()
        {
            return "missionFailed";
        }

        /// <summary>
        /// Builds the event in three steps: fixed mission fields, then the inherited
        /// AddAllParameters with the name set, then destroyProgress and terminationReason. The
        /// logic and extraParams arguments are not read here.
        /// </summary>
        public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams)
        {
            // isTutorial is always false here. missionName joins the defender id and the NPC flag,
            // e.g. DefenceUserId "u42" and IsNpc true give "u42-True".
            gameEvent.AddParam("isTutorial", false)
                .AddParam("missionName", DefenceUserId + "-" + IsNpc);
            // The names are the JsonName keys written in lowercase with underscores removed, e.g.
            // "hero1_army_upgrade" becomes "hero1armyupgrade". Being a HashSet, a name listed
            // twice is held only once.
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
                "hero4fusion",
                "artilleryamt",
                "artillerylevel",
                "artillerylevel",
                "napalmamt",
                "napalmlevel",
                "freezeamt",
                "freezelevel",
                "medkitamt",
                "medkitlevel",
                "flareamtone",
                "flareamtall",
                "flarelevel",
                "smokeamt",
                "smokelevel",
                "enrageamt",
                "enragelevel",
                "paratroopersamt",
                "paratrooperlevel",
                "ifchestdrop",
                "ratingamt",
                "goldamtreward",
                "woodamtreward",
                "ironamtreward",
                "oilamtreward",
                "warpoints",
                "destroyprogress"
            });
            // The fraction is scaled and cast, and the cast truncates toward zero: 0.756 gives
            // 75.6, sent as 75. terminationReason carries the same float as text, e.g. "0.756".
            gameEvent.AddParam("destroyProgress", (int)(DestroyProgress * 100f))
                .AddParam("terminationReason", DestroyProgress.ToString());
        }
    }
}
