/*
 * Models a mine building as a defense that reaches from range 0 out to its def's trigger range,
 * and whose damage comes from the current level def. Skill modifiers add a percentage on top of
 * that damage. The info and upgrade detail panels each get a damage entry, which carries a
 * breakdown of the increase when there is one.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using Elravan.Common;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
	public class MineModel : MapItemModel<MineDef, MineLevelDef>, IDefenseModel
	{

		public MineModel(MapItem item, MineDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		public int MinRange {
			get {
				return 0;
			}
		}

		public int MaxRange {
			get {
				return Def.triggerRange;
			}
		}

		/// <summary>
		/// The modifier's damage is a percentage of base damage, truncated by the int cast. For
		/// example, 40 damage with 25 gives 10 extra and returns 50; a null modifier returns the
		/// base damage.
		/// </summary>
		public float CalculateDPS(MapObjectStats skillModifiers = null) {
			int damage = LevelDef.damage;
			int aditionalDamage = 0;
			if (skillModifiers != null) {
				aditionalDamage = (int)(damage * skillModifiers.damage / 100d);
			}
			return damage + aditionalDamage;
		}
		
		protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
		{
			base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);
			
			int damage = LevelDef.damage;
			InfoDetailsIncreaseData splitedDamage = null;

			// The total increase comes from clan and all hero stats merged together. The breakdown
			// then lists each hero with positive damage separately and computes the clan share on
			// its own.
			MapObjectStats mergedStats = MergeStats(clanStats, affectingHeroStats.Values);
			float damageIncrease = CalculateDPS(mergedStats) - damage;
			if (damageIncrease > 0) 
			{
				List<KeyValuePair<string, float>> heroesIncreaseDamage = affectingHeroStats.Where(stat => stat.Value != null && stat.Value.damage > 0)
					.Select (stat => new KeyValuePair<string, float> (stat.Key, CalculateDPS(stat.Value) - damage)).ToList ();
				
				// The clan share is CalculateDPS(clanStats) minus base, so a null clanStats
				// contributes 0.
				splitedDamage = new SkillIncreaseData (Formatter.SmartRound (damageIncrease), CalculateDPS (clanStats) - damage,
					heroesIncreaseDamage, Formatter.SmartRound);
			}
			
			list.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("damage"), "damage", damage.ToString(), Elravan.Locale.Locale.TryGet("tooltip_damage"), splitedDamage));
		}

		protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
		{
			base.AddUpgradeDetailsItems(list, nextLevelDef);

			InfoDetailsIncreaseData splitedDamage = null;
			// Expects nextLevelDef to be a MineLevelDef. A breakdown is attached only when the
			// next level raises damage, while the entry itself shows the current damage.
			int damageIncrise = ((MineLevelDef)nextLevelDef).damage - LevelDef.damage;

			if (damageIncrise > 0) {
				splitedDamage = (InfoDetailsIncreaseData)Formatter.SplitNumber (damageIncrise);
			} 

			list.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("damage"), "damage", LevelDef.damage.ToString(), Elravan.Locale.Locale.TryGet("tooltip_damage"), splitedDamage));
		}
	}

}
