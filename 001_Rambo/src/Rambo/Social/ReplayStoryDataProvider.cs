/*
 * Builds ReplayStoryData records, which hold an action, an object, a localized title and
 * description, and an icon key, for one kind of battle outcome at a time. The fixed kinds (city,
 * revenge, mine defence) always return the same keys. Player defence draws from the items on the
 * current map, and player and NPC attacks draw from deployed battle squads. Each of these picks at
 * random among definitions that carry an openGraph id and builds locale keys and the icon name
 * from that id and the def id, or falls back to a default record. The shared logic and battle
 * state passed to the constructor are the only inputs besides the random draw.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using rambo.battle;

namespace Rambo.Social
{
    /// <summary>
    /// Plain mutable holder filled in field by field by the provider methods below; every property
    /// starts null.
    /// </summary>
    public class ReplayStoryData
    {
        public ReplayStoryData()
        {

        }

        public string ObjectName { get; set; }
        public string ActionName { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
    }

    public class ReplayStoryDataProvider
    {
        private readonly ISharedLogic _logic;
        private readonly State _battleState;
        private readonly BattleReport _battleReport;

        public ReplayStoryDataProvider(ISharedLogic logic, State battleState, BattleReport battleReport)
        {
            _battleReport = battleReport;
            _battleState = battleState;
            _logic = logic;
        }

        public ReplayStoryData GeneratePlayerDesc(bool isAttack)
        {
            // A player attack goes through the same path as an NPC attack, with isNpc false, so it
            // gets the "beat"/"enemy" wording and the non-npc keys.
            return !isAttack ? GenerateDefenceDesc() : GenerateAttackDesc(false);
        }

        public ReplayStoryData GenerateNpcDesc()
        {
            return GenerateAttackDesc(true);
        }

        public ReplayStoryData GenerateCityDesc(string cityName)
        {
            var storyData = new ReplayStoryData();
            storyData.ActionName = "conquer";
            storyData.ObjectName = "new_territory";
            storyData.Title = Locale.TryGet("city_battle_og_title");
            // The city name is passed to the locale lookup as a format argument for the
            // description; the title takes no arguments.
            storyData.Description = Locale.TryGet("city_battle_og_desc", cityName);
            storyData.Icon = "city_attack";

            return storyData;
        }
        
        public ReplayStoryData GenerateRevengeDesc()
        {
            var storyData = new ReplayStoryData();
            storyData.ActionName = "avenge";
            storyData.ObjectName = "attack";
            storyData.Title = Locale.TryGet("revenge_og_title");
            storyData.Description = Locale.TryGet("revenge_og_desc");
            storyData.Icon = "revenge_attack";

            return storyData;
        }
        
        public ReplayStoryData GenerateMineDesc()
        {
            var storyData = new ReplayStoryData();
            storyData.ActionName = "repell";
            storyData.ObjectName = "attack";
            storyData.Title = Locale.TryGet("mine_defence_og_title");
            storyData.Description = Locale.TryGet("mine_defence_og_desc");
            storyData.Icon = "mine_defence";

            return storyData;
        }
        
        private ReplayStoryData GenerateDefenceDesc()
        {
            // Item-based stories are only drawn when the loaded map is the player's own primary
            // map; on any other map the default defence record is returned.
            if (_logic.Data.map.id != _logic.Data.self.primaryMap)
            {
                return GetDefaultDefenceData();
            }
            var items = _logic.Data.map.items.Values;
            var openGraphItems = new List<string>();
            foreach (var item in items)
            {
                var itemDef = _logic.Defs.mapItems[item.defId];
                // Each item definition is collected once, however many copies are placed, so every
                // openGraph-capable item type has the same chance of being picked.
                if (itemDef.openGraph != null && !openGraphItems.Contains(item.defId))
                {
                    openGraphItems.Add(item.defId);
                }
            }
            // The integer Range excludes its upper bound, so this yields 0..Count, and Count
            // itself means "use the default". For example, with 3 candidates the values are 0, 1,
            // 2 or 3, each with probability 1/4, and 3 falls through to the default record.
            var randomItem = UnityEngine.Random.Range(0, openGraphItems.Count + 1);
            if (openGraphItems.Count == 0 || randomItem == openGraphItems.Count)
            {
                return GetDefaultDefenceData();
            }
            var itemId = openGraphItems[randomItem];
            var graphId = _logic.Defs.mapItems[itemId].openGraph;
            var storyData = new ReplayStoryData();
            storyData.ActionName = "repell";
            storyData.ObjectName = "attack";
            // Keys come from the item's openGraph id plus a suffix: an id "g" gives "g_title" and
            // "g_desc". The icon is built from the item def id instead.
            storyData.Title = Locale.TryGet(graphId + "_title");
            storyData.Description = Locale.TryGet(graphId + "_desc");
            storyData.Icon = itemId + "_defence";

            return storyData;
        }

        private ReplayStoryData GetDefaultDefenceData()
        {
            var storyData = new ReplayStoryData();
            storyData.ActionName = "repell";
            storyData.ObjectName = "attack";
            storyData.Title = Locale.TryGet("default_defence_og_title");
            storyData.Description = Locale.TryGet("default_defence_og_desc");
            storyData.Icon = "default_defence";

            return storyData;
        }
        
        private ReplayStoryData GenerateAttackDesc(bool isNpc)
        {
            List<string> unitDefId = new List<string>();
            if (_battleState != null)
            {
                // The loop bound is taken from the battle state given to the constructor. When no
                // battle state was given, the list stays empty and the default record is returned.
                for (var i = 0; i < _battleState.squads.length; i++)
                {
                    var squad = State.instance.squads[i] as rambo.battle.Squad;
                    if (squad == null)
                    {
                        continue;
                    }
                    var squadDef = squad.unitsDef.name;
                    // Undeployed squads and units whose definition has no openGraph id are
                    // skipped. Duplicates are not removed here, so a unit type with several
                    // deployed squads is proportionally more likely to be drawn.
                    if (!squad.deployed || _logic.Defs.units[squadDef].openGraph == null)
                    {
                        continue;
                    }
                    unitDefId.Add(squadDef);
                }
            }

            // Same draw as in the defence path: with N candidate squads, one chance in N+1 gives
            // the default description.
            var randomUnit = UnityEngine.Random.Range(0, unitDefId.Count + 1);
            if (unitDefId.Count == 0 || randomUnit == unitDefId.Count)
            {
                // Show default battle description
                var storyData = new ReplayStoryData();
                storyData.ActionName = isNpc ? "conquer" : "beat";
                storyData.ObjectName = isNpc ? "new_territory" : "enemy";
                storyData.Title = Locale.TryGet(isNpc ? "default_battle_og_npc_title" : "default_battle_og_title");
                storyData.Description = Locale.TryGet(isNpc ? "default_battle_og_npc_desc" : "default_battle_og_desc");
                storyData.Icon = isNpc ? "default_npc_attack" : "default_attack";

                return storyData;
            }
            var squadId = unitDefId[randomUnit];
            var graphId = _logic.Defs.units[squadId].openGraph;
            var data = new ReplayStoryData();
            data.ActionName = isNpc ? "conquer" : "beat";
            data.ObjectName = isNpc ? "new_territory" : "enemy";
            // NPC stories insert "_npc" before the suffix, so graph id "g" gives "g_npc_title"
            // instead of "g_title". The icon likewise becomes squadId + "_npc_attack".
            data.Title = Locale.TryGet(isNpc ? graphId + "_npc_title" : graphId + "_title");
            data.Description = Locale.TryGet(isNpc ? graphId + "_npc_desc" : graphId + "_desc");
            data.Icon = isNpc ? squadId + "_npc_attack" : squadId + "_attack";

            return data;
        }
    }
}
