/*
 * Describes a tower whose damage per second comes from its level damage and the definition's
 * attack time, and fills the info and upgrade detail lists for it. Both list methods call the base
 * first, then append one damage-per-second entry. CalculateDPS passes the current level damage,
 * attackTime and optional stat modifiers to DefTools.CalculateDPS. MinRange and MaxRange expose
 * the definition's ranges for IDefenseModel.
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
	public class SniperTowerModel : MapItemModel<TowerDef, TowerLevelDef>, IDefenseModel
	{
		public SniperTowerModel(MapItem item, TowerDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
		{
			base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

			// Base DPS with no modifiers. perkIncrease scales the base by the perk value.
			// skillIncrease is the DPS with merged clan and hero stats, minus the base, plus
			// perkIncrease; e.g. base 50, boosted 60 and perk value 0.1 give 5 and 15.
			float damagePerSecond = CalculateDPS();
			SkillIncreaseData skillIncreaseData = null;
			var heroStats = MergeStats(clanStats, affectingHeroStats.Values);
			float perkIncrease = damagePerSecond * GetPerkDamageValue();
			var skillIncrease = CalculateDPS(heroStats) - damagePerSecond + perkIncrease;

			// The small threshold keeps float rounding from showing a zero bonus; each hero with
			// positive damage is listed with its own DPS gain over the base.
			if (skillIncrease > 0.001f)
			{
				var heroesDPS =
						affectingHeroStats.Where(s=>s.Value != null && s.Value.damage > 0)
							.Select(s => new KeyValuePair<string, float>(s.Key, CalculateDPS(s.Value) - damagePerSecond)).ToList();
				skillIncreaseData = new SkillIncreaseData(skillIncrease.SmartRound(), perkIncrease, heroesDPS, Formatter.SmartRound);
			}
			string damageAddStr = string.Empty;
			if (heroStats != null)
			{
				// heroStats.damage acts as a percent of level damage, e.g. damage 40 and 25 give
				// +10 in the tooltip.
				var addition = LevelDef.damage * heroStats.damage / 100f;
				if (addition > 0f)
				{
					damageAddStr = "+" + Formatter.FloatToString(addition);
				}
			}
			list.Add(new ItemDetailsEntry(
				Locale.TryGet("damage_per_second"),
				"damage",
				Formatter.SplitNumber((int)damagePerSecond),
				Locale.TryGet("tooltip_damage_per_second", LevelDef.damage, Formatter.FloatToString(Def.attackTime / 1000f), damageAddStr),
				skillIncreaseData));
			
		}

		protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
		{
			base.AddUpgradeDetailsItems(list, nextLevelDef);

			// Both values are truncated to int before subtracting, and the next level uses no
			// modifiers; e.g. 50.9 now and 62.7 next show +12, and a difference of zero or less
			// shows no increase.
			int damagePerSecond = (int)CalculateDPS();
			InfoDetailsIncreaseData damageIncreaseData = null;
			int addition = (int)DefTools.CalculateDPS(((TowerLevelDef)nextLevelDef).damage, Def.attackTime, null) - damagePerSecond;
			if (addition > 0)
			{
				damageIncreaseData = Formatter.SplitNumber(addition);
			}
			list.Add(new ItemDetailsEntry(
				Locale.TryGet("damage_per_second"),
				"damage",
				Formatter.SplitNumber(damagePerSecond),
				Locale.TryGet("tooltip_damage_per_second", LevelDef.damage, Formatter.FloatToString(Def.attackTime/1000f), string.Empty),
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
			return DefTools.CalculateDPS(LevelDef.damage, Def.attackTime, skillModifiers);
		}
	}
}
