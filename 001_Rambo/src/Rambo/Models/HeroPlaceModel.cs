/*
 * Map-item model for a hero's placement spot: the constructor works out which HeroModel occupies
 * the spot, then decides once whether a bonus text is shown. In carrier state, a place with an
 * ownerId looks up the clan hero under that parsed owner id. A place without one tries the
 * current-location heroes by heroId, then falls back to the clan hero whose mapItemId matches this
 * item. Outside carrier state only the current-location heroes are consulted. Moving, removing,
 * storing and perk values are passed to the map item location with this item's id or def id.
 */
using System.Linq;
using rambo.battle.skills;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class HeroPlaceModel : MapItemModel<HeroPlaceDef, MapItemLevelDef> {
		
		public readonly int HeroId;
		public readonly HeroModel Hero;
		
		private readonly string _bonusText;
		
		public HeroPlaceModel(
			HeroPlace item,
			HeroPlaceDef def,
			ISharedLogic sharedLogic,
			ITickScheduler tickScheduler,
			ObstaclesController obstaclesController, 
			DataCenter dataCenter
		) :
			base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			HeroId = item.heroId;
			if (GameStateManager.GameState.IsCarrier)
			{
				if (item.ownerId != null)
				{
					// ownerId must parse as an int, because int.Parse throws otherwise; on a miss
					// TryGetValue leaves Hero null.
					_dataCenter.HeroesModel.ClanHeroes.TryGetValue(int.Parse(item.ownerId), out Hero);
				}
				else
				{
					_dataCenter.HeroesModel.CurrentLocationHeroes.TryGetValue (HeroId, out Hero);
					// FirstOrDefault on a dictionary yields a default pair whose Value is null
					// when nothing matches, so Hero stays null.
					if (Hero == null && _dataCenter.HeroesModel.ClanHeroes != null)
						Hero = _dataCenter.HeroesModel.ClanHeroes.FirstOrDefault (h => h.Value.Data.mapItemId == item.itemId && h.Value.Data.mapItemId != null).Value;
				}
			}
			else
			{
				_dataCenter.HeroesModel.CurrentLocationHeroes.TryGetValue(HeroId, out Hero);
			}
        
			// Without a resolved hero there is no bonus text to build.
			if (Hero == null)
				return;
			// A building-boost skill always gets its description as bonus text; any other skill
			// qualifies only through a resource-generation effect checked below.
			var hasBuildingBoostEffect = Hero.BattleSkillDef.effects.Any(effect => effect is BuildingBoost);
			if (hasBuildingBoostEffect)
			{
				_bonusText = Hero.GetSkillDescription(true);
			}
			else
			{
				var defs = _dataCenter.Defs;
				var data = _dataCenter.Data;

				// mineCell is null when the map has no cell id or the cell def is not a mine cell,
				// because the as cast gives null.
				var mineCell = data.map.cellId == null ? null : defs.globalMap.cells[data.map.cellId] as GlobalMapCellMineDef;
				HeroSkillDef heroSkillDef;
				if (defs.heroSkills.TryGetValue(Hero.Def.skillId, out heroSkillDef))
				{
					foreach (var effect in heroSkillDef.effects)
					{
						if (effect.resGenIncrease == null)
							continue;

						// An effect counts on the player's own primary map, or on a mine cell
						// whose rate table lists the resource it boosts; the first such effect
						// sets the text and ends the loop.
						if (data.self.primaryMap == data.map.id
							|| (mineCell != null
								&& mineCell.rate.ContainsKey(effect.resGenIncrease.resourceId)))
						{
							_bonusText = Hero.GetSkillDescription(true);
							break;
						}
					}
				}
			}
		}

		public override bool IsMovable
		{
			get { return _mapItemLocation.IsHeroMovable(ItemId); }
		}

		public bool IsRemovable
		{
			get { return _mapItemLocation.IsHeroRemovable(ItemId); }
		}

		public HeroSkillDef HeroSkillDef
		{
			get
			{
				// Needs a resolved Hero and a skill def for its skillId, because the dictionary
				// indexer throws on a missing key.
				return _dataCenter.Defs.heroSkills[Hero.Def.skillId];
			}
		}

		public void MoveToStorage()
		{
			_mapItemLocation.MoveHeroToStorage(ItemId, HeroId);
		}

		/// <summary>
		/// Returns null instead of stats, so boost skills give this item nothing.
		/// </summary>
		public override rambo.battle.MapObjectStats ApplyBoostSkillEffects(SkillDef skill, int power)
		{
			return null;
		}

		public override string GetObjectNameText()
		{
			return Hero != null ? Elravan.Locale.Locale.TryGet(Hero.Def.name) : base.GetObjectNameText();
		}

		public override string GetObjectLevelText()
		{
			// The stored level is shown plus one, so level 0 displays as 1.
			return Hero != null ? Elravan.Locale.Locale.TryGet("formated_level", Hero.Data.level + 1) : base.GetObjectLevelText();
		}

		public override string GetObjectBonusText()
		{
			// Null when no hero was resolved or no skill effect qualified.
			return _bonusText;
		}

		/// <summary>
		/// Each perk lookup pairs a fixed perk name with this place's def id.
		/// </summary>
		public float GetAttackDamagePerk()
		{
			return _mapItemLocation.GetPerksValue("HeroAttackDamage", DefId);
		}

		public float GetAttackHealthPerk()
		{
			return _mapItemLocation.GetPerksValue("HeroAttackHealth", DefId);
		}

		public float GetDefendDamagePerk()
		{
			return _mapItemLocation.GetPerksValue("HeroDefendDamage", DefId);
		}

		public float GetDefendHealthPerk()
		{
			return _mapItemLocation.GetPerksValue("HeroDefendHealth", DefId);
		}
	}
}
