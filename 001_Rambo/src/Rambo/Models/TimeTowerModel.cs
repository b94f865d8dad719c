/*
 * Describes a tower that fills its info and upgrade detail lists with damage per second built from
 * TimeTowerLevelDef damage and the definition's attack time. Each list method calls the base
 * first, then adds one damage-per-second entry. CalculateDPS forwards the level damage, attackTime
 * and optional stat modifiers to DefTools.CalculateDPS. MinRange and MaxRange expose the
 * definition's ranges for IDefenseModel.
 */
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Locale;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using rambo.battle;
using System.Collections.Generic;
using Elravan.Utils;
using Rambo.Utils;
using System.Linq;

namespace Rambo.Models
{
	public class TimeTowerModel : MapItemModel<TowerDef, TimeTowerLevelDef>, IDefenseModel
	{
		public TimeTowerModel(MapItem item, TowerDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
		{
			base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

			var damagePerSec = CalculateDPS();

			var heroStats = MergeStats(clanStats, affectingHeroStats.Values);
			SkillIncreaseData skillIncreaseData = null;
			// skillIncrease is the DPS with merged clan and hero stats minus the base, plus the
			// perk share of the base; e.g. base 80, boosted 100 and perk value 0.25 give a perk of
			// 20 and an increase of 40.
			float perkIncrease = damagePerSec * GetPerkDamageValue();
			var skillIncrease = CalculateDPS(heroStats) - damagePerSec + perkIncrease;

			// Below 0.001 no bonus is shown; otherwise each hero with positive damage is listed
			// with its own DPS over the base.
			if (skillIncrease > 0.001f)
			{
				var heroesDPS =
						affectingHeroStats.Where(s => s.Value != null && s.Value.damage > 0)
							.Select(s => new KeyValuePair<string, float>(s.Key, CalculateDPS(s.Value) - damagePerSec)).ToList();
				skillIncreaseData = new SkillIncreaseData(skillIncrease.SmartRound(), perkIncrease, heroesDPS, Formatter.SmartRound);
			}
			string damageAddStr = string.Empty;
			if (heroStats != null)
			{
				// heroStats.damage acts as a percent of level damage, e.g. damage 200 and 10 give
				// +20.
				var addition = LevelDef.damage * heroStats.damage / 100f;
				if (addition > 0f)
				{
					damageAddStr = "+" + Formatter.FloatToString(addition);
				}
			}

			// attackTime is shown divided by 1000, so 1500 shows as 1.5.
			list.Add(new ItemDetailsEntry(
				Locale.TryGet("damage_per_second"),
				"damage",
				Formatter.SplitNumber((int)damagePerSec),
				Locale.TryGet("tooltip_damage_per_second", LevelDef.damage, Formatter.FloatToString(Def.attackTime/1000f), damageAddStr),
				skillIncreaseData));
			
		}

		protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
		{
			base.AddUpgradeDetailsItems(list, nextLevelDef);

			// Current and next-level DPS are truncated to int before subtracting, and only a
			// positive difference becomes an increase; the next level uses no modifiers.
			int damagePerSec = (int) CalculateDPS();
			InfoDetailsIncreaseData damageIncreaseData = null;
			int addition = (int)DefTools.CalculateDPS(((TimeTowerLevelDef)nextLevelDef).damage, Def.attackTime, null) - damagePerSec;
			if (addition > 0)
			{
				damageIncreaseData = Formatter.SplitNumber(addition);
			}

			list.Add(new ItemDetailsEntry(
				Locale.TryGet("damage_per_second"),
				"damage",
				Formatter.SplitNumber(damagePerSec),
				Locale.TryGet(
					"tooltip_damage_per_second", 
					((TimeTowerLevelDef)LevelDef).damage, 
					Formatter.FloatToString(Def.attackTime / 1000f), 
					string.Empty),
				damageIncreaseData));

		}

		public int MinRange
		{
			get { return Def.minRange; }
		}

		public int MaxRange
		{
			get { return Def.maxRange; }
		}

		public float CalculateDPS(MapObjectStats skillModifiers = null)
		{
			return DefTools.CalculateDPS(((TimeTowerLevelDef) LevelDef).damage, Def.attackTime, skillModifiers);
		}
	}
}
