/*
 * Describes a won battle as an analytics event. It holds the loss event's battle context plus
 * rewards: rating, five resource amounts, a chest flag and a captured object type. AddDDnaParams
 * builds a DeltaDNA "missionCompleted" GameEvent. It adds the mission fields, the name set for
 * AddAllParameters, XP and destroy percentage, then a nested "reward" holding a Product. That
 * Product lists war points, optional object and chest items, rating and five "GRIND" virtual
 * currencies, all assembled before being attached.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;
using Elravan.Social;
using lanvetor;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;

namespace Rambo.Mellano.Events
{
    /// <summary>
    /// Tagged with MellanoEventType.BattleWon. It implements the same three interfaces as the loss
    /// event.
    /// </summary>
    [TalbenoEventType(MellanoEventType.BattleWon)]
    public class BattleWonEvent : TrackEventRequest, IBattleSkillData, IClanBattleEvent, ISquadsDataProvider
    {
        [JsonName("is_npc")]
        public bool IsNpc { get; set; }
        [JsonName("base_level")]
        public int BaseLevel { get; set; }
        [JsonName("base_defence_value")]
        public int BaseDefenseValue { get; set; }
        [JsonName("attempt_num")]
        public int AttemptNum { get; set; }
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
        /// <summary>
        /// Reported twice: under "rating_amt" in JSON and as a "rating" item in the reward Product,
        /// even when it is 0.
        /// </summary>
        [JsonName("rating_amt")]
        public int RatingAmt { get; set; }
        /// <summary>
        /// The five reward amounts use plain "*_amt" JSON keys. In the DeltaDNA reward they become
        /// virtual currencies named "product", "bucks", "wood", "stone" and "iron".
        /// </summary>
        [JsonName("product_amt")]
        public int ProductAmtReward { get; set; }
        [JsonName("bucks_amt")]
        public int BucksAmtReward { get; set; }
        [JsonName("wood_amt")]
        public int WoodAmtReward { get; set; }
        [JsonName("iron_amt")]
        public int IronAmtReward { get; set; }
        [JsonName("stone_amt")]
        public int StoneAmtReward { get; set; }
        /// <summary>
        /// When true, the reward gains one "chest" item; when false, no chest entry is added at
        /// all.
        /// </summary>
        [JsonName("if_chest_drop")]
        public bool IfChestDrop { get; set; }
        /// <summary>
        /// A null or empty value adds no object item. Any other text becomes the name of one
        /// "objectType" item with amount 1.
        /// </summary>
        [JsonName("object_type")]
        public string ObjectType { get; set; }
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
        [JsonName("war_points")]
        public int WarPoints { get; set; }
        /// <summary>
        /// A float sent raw in JSON. In the DeltaDNA event only the truncated whole percentage is
        /// added.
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

        public override string DDnaEventName()
        {
            return "missionCompleted";
        }

        /// <summary>
        /// Same opening as the loss event. It then adds XP and progress, and finally the nested
        /// reward. extraParams is not read; logic is needed for userXP.
        /// </summary>
        public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams)
        {
            gameEvent.AddParam("isTutorial", false)
                .AddParam("missionName", DefenceUserId + "-" + IsNpc);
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
            // Read from the shared logic at send time, so logic.Data.self.player must be
            // reachable.
            gameEvent.AddParam("userXP", logic.Data.self.player.exp);
            // 0.999 becomes 99.9 and is cast to 99, so only an exact 1.0 reports 100.
            gameEvent.AddParam("destroyProgress", (int)(DestroyProgress * 100f));


            // Typed as Params because the AddParam call on the new Product is assigned to that
            // base type. reward only carries rewardName and, later, the product list.
            Params reward = new Product()
                .AddParam("rewardName", "WonReward");
            // Collects every reward line in the order the calls below add them.
            Product rewardProducts = new Product();
            // Added unconditionally, so a WarPoints of 0 still yields a "warPoints" item with
            // amount 0.
            rewardProducts.AddItem("warPoints", "warPoints", WarPoints);
            // IsNullOrEmpty guards both null and "", so neither value produces an item with a
            // blank name.
            if (!String.IsNullOrEmpty(ObjectType))
            {
                rewardProducts.AddItem(ObjectType, "objectType", 1);
            }
            if (IfChestDrop)
            {
                rewardProducts.AddItem("chest", "chest", 1);
            }
            // Rating is also added without a check, so a zero rating still appears as an item.
            rewardProducts.AddItem("rating", "rating", RatingAmt);
            // All five currencies share the type "GRIND" and are added even when their amount is
            // 0.
            rewardProducts.AddVirtualCurrency("product", "GRIND", ProductAmtReward);
            rewardProducts.AddVirtualCurrency("bucks", "GRIND", BucksAmtReward);
            rewardProducts.AddVirtualCurrency("wood", "GRIND", WoodAmtReward);
            rewardProducts.AddVirtualCurrency("stone", "GRIND", StoneAmtReward);
            rewardProducts.AddVirtualCurrency("iron", "GRIND", IronAmtReward);
            // rewardProducts is nested under reward, and reward is then added to gameEvent as
            // "reward".
            reward.AddParam("rewardProducts", rewardProducts);
            gameEvent.AddParam("reward", reward);
        }
    }
}
