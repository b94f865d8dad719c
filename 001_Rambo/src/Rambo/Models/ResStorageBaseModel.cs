/*
 * Adds capacity rows to the info and upgrade detail lists of a resource storage building. Both
 * overrides first let the base class add its own entries, then call one shared routine. That
 * routine walks the capacity dictionary of either the current level or the next level. In a
 * current-level row the detail is a perk bonus; in an upgrade preview it is the capacity increase.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using rambo.battle;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class ResStorageBaseModel<T, TLevel> : MapItemModel<T, TLevel> where T:ResourceStorageBaseDef where TLevel:ResourceStorageLevelDef
    {
        public ResStorageBaseModel(MapItem item, T def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);
            AddDetailsInfo(list);
        }

        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);
            AddDetailsInfo(list, (ResourceStorageLevelDef) nextLevelDef);
        }

        /// <summary>
        /// With no next level, only resources present at the current level are listed. With one,
        /// the next level's keys drive the loop, so a resource that is new at that level shows a
        /// current value of zero.
        /// </summary>
        private void AddDetailsInfo(List<ItemDetailsEntry> infos, ResourceStorageLevelDef nextLevelDef = null)
        {
            var capacity = LevelDef.capacity;
            if (nextLevelDef != null)
            {
                capacity = nextLevelDef.capacity;
            }
            // Truncates the float to a whole number before Formatter.SplitNumber, so 1234.9 is
            // formatted as 1234.
            System.Func<float, string> formatFunc = (f) =>
            {
                return Formatter.SplitNumber((long) f);
            };
            foreach (var kvp in capacity)
            {
                if (!LevelDef.capacity.ContainsKey(kvp.Key) && nextLevelDef == null) continue;
                var value = (!LevelDef.capacity.ContainsKey(kvp.Key) ? 0 : LevelDef.capacity[kvp.Key]);
                long bonusValue = 0;
                InfoDetailsIncreaseData details = null;
                if (nextLevelDef != null)
                {
                    // Example: 1000 now and 1500 at the next level gives an increase of 500. A
                    // zero or negative change adds no increase detail.
                    var increase = capacity[kvp.Key] - value;
                    if (increase > 0)
                    {
                        details = formatFunc(increase);
                    }
                }
                else
                {
                    var multiplier = GetPerkValue(kvp.Key);
                    if (multiplier > 0)
                    {
                        // The bonus is the current capacity scaled by the perk multiplier and
                        // rounded, e.g. 1000 with 0.15 gives 150.
                        bonusValue = (long) System.Math.Round(value * multiplier);
                        details =  new SkillIncreaseData(formatFunc(bonusValue), bonusValue,
                            new List<KeyValuePair<string, float>>(), formatFunc);
                    }
                }

                infos.Add(new ItemDetailsEntry(Locale.TryGet("capacity"), kvp.Key, Formatter.SplitNumber(value), GetHint(), details));
            }
        }

        private float GetPerkValue(string resource)
        {
            float result = 0;
            // This is an exact type comparison, so any subclass of ResourceStorageDef gets 0 here
            // and its rows carry no bonus.
            if (Def.GetType() == typeof(ResourceStorageDef))
            {
                result = _mapItemLocation.GetPerksValue("BuildingStore", resource);
            }
            return result;
        }

        /// <summary>
        /// Overridable so derived storages can show a different tooltip on each capacity row.
        /// </summary>
        protected virtual string GetHint()
        {
            return Locale.TryGet("tooltip_storage_capacity");
        }

    }
}
