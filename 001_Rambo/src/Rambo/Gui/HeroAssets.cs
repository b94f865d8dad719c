/*
 * Orders hero lists and turns hero numbers into display text. HeroItemsComparer sorts hero ids by
 * tiers read from DataCenter.HeroesModel. HeroRatingsHelper maps speed and range values to
 * localized band names, maps skill types to colors and describes a squad's relative position.
 * Apart from the comparer's DataCenter reference, neither keeps state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using Rambo.Models;
using UnityEngine;

namespace Rambo.Gui
{
    public class HeroItemsComparer : IComparer<int>
    {
        private readonly DataCenter _dataCenter;

        public HeroItemsComparer(DataCenter dataCenter)
        {
            _dataCenter = dataCenter;
        }

        /// <summary>
        /// Tiers, where the earliest tier wins: heroes acquired this session, then Free, then in a
        /// squad, then at Base or Mine, then all others, which compare equal. A negative result
        /// puts a first. For example, a in squad 2 and b in squad 5 gives a negative value through
        /// the squad-id comparison, while a Free and b in a squad gives -1.
        /// </summary>
        public int Compare(int a, int b)
        {
            var isJustAcquired = _dataCenter.HeroesModel.IsHeroAcquiredInCurrentSession(a);
            var isNewHeroJustAcquired = _dataCenter.HeroesModel.IsHeroAcquiredInCurrentSession(b);

            if (isJustAcquired)
            {
                return isNewHeroJustAcquired ? 0 : -1;
            }

            if (isNewHeroJustAcquired)
            {
                return 1;
            }

            var actionData = _dataCenter.HeroesModel.GetHeroAction(a);
            var newActionData = _dataCenter.HeroesModel.GetHeroAction(b);

            var isFree = actionData.Type == HeroActionType.Free;
            var isNewFree = newActionData.Type == HeroActionType.Free;

            if (isFree)
            {
                return isNewFree ? 0 : -1;
            }

            if (isNewFree)
            {
                return 1;
            }


            var isInSquad = actionData.Type == HeroActionType.Squad;
            var isNewInSquad = newActionData.Type == HeroActionType.Squad;

            if (isInSquad)
            {
                return isNewInSquad ? actionData.SquadId.Value.CompareTo(newActionData.SquadId.Value) : -1;
            }

            if (isNewInSquad)
            {
                return 1;
            }


            // Base and Mine count as one tier, so heroes at either place compare equal.
            var isInBase = actionData.Type == HeroActionType.Base || actionData.Type == HeroActionType.Mine;
            var isNewInBase = newActionData.Type == HeroActionType.Base || newActionData.Type == HeroActionType.Mine;

            if (isInBase)
            {
                return isNewInBase ? 0 : -1;
            }

            if (isNewInBase)
            {
                return 1;
            }

            return 0;
        }
    }
    
    public static class HeroRatingsHelper
    {
        /// <summary>
        /// GetColorBySkillType reads this through the indexer, so a type other than these three
        /// keys throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, Color> _skillTypes = new Dictionary<string, Color>
        {
            { "attack", new Color(0.6f, 0.3f, 0.3f) },
            { "support", new Color(0.2f, 0.5f, 0.0f) },
            { "defense", new Color(0.4f, 0.55f, 0.6f) }
        };

        /// <summary>
        /// Each key is the lower bound of a band; a value gets the text of the largest bound not
        /// above it.
        /// </summary>
        private static readonly Dictionary<int, string> _speedValues = new Dictionary<int, string>
        {
            {0, "value_description_very_small"},
            {200, "value_description_small"},
            {400, "value_description_medium"},
            {600, "value_description_high"},
            {800, "value_description_very_high"}
        };

        private static readonly Dictionary<int, string> _rangeValues = new Dictionary<int, string>
        {
            {0, "value_description_very_small"},
            {200, "value_description_small"},
            {400, "value_description_medium"},
            {600, "value_description_high"},
            {800, "value_description_very_high"}
        };

        public static string GetMoveSpeedDescription(int speed)
        {
            return GetDescByValue(_speedValues, speed);
        }

        public static string GetAttackRangeDescription(int range)
        {
            return GetDescByValue(_rangeValues, range);
        }

        public static Color GetColorBySkillType(string type)
        {
            return _skillTypes[type];
        }

        /// <summary>
        /// Starts from the band at 0, then walks the keys in listed order, taking each bound the
        /// value reaches and stopping at the first bound above it. For example, speed 450 passes 0,
        /// 200 and 400 and stops at 600, giving value_description_medium. Values below 0 keep the 0
        /// band, and values of 800 or more get very_high.
        /// </summary>
        private static string GetDescByValue(Dictionary<int, string> values, int value)
        {
            var localeKey = values[0];
            foreach (var limit in values.Keys)
            {
                if (value < limit)
                    break;

                localeKey = values[limit];
            }

            return Elravan.Locale.Locale.TryGet(localeKey);
        }

        /// <summary>
        /// Exactly 1.0 means center, above it means ahead and below it means behind; for example
        /// 1.2 gives squad_position_ahead.
        /// </summary>
        public static string GetSquadPosition(double squadSpeedPercent)
        {
            if (squadSpeedPercent > 1.0f)
            {
                return Elravan.Locale.Locale.TryGet("squad_position_ahead");
            }

            return squadSpeedPercent < 1.0f ? Elravan.Locale.Locale.TryGet("squad_position_behind") : Elravan.Locale.Locale.TryGet("squad_position_center");
        }
    }
}
