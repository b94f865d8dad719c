/*
 * Map-item model for a hero tomb: it keeps the item's fuse value to look up the reward in the hero
 * fuse defs, and collecting goes through the shared command.
 */
using System.Linq;
using rambo.battle.skills;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class HeroTombModel : MapItemModel<HeroTombDef, MapItemLevelDef>
	{
		private readonly int _fuse;

		public HeroTombModel(
			HeroTomb item, 
			HeroTombDef def,
			ISharedLogic sharedLogic,
			ITickScheduler tickScheduler,
			ObstaclesController obstaclesController,
			DataCenter dataCenter
		) :
			base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
			_fuse = item.fuse;
		}

		public int RealReward
		{
			get
			{
				// Uses the value of the first tombReward entry for this fuse; First throws if that
				// collection is empty.
				return _sharedLogic.Defs.heroFuses[_fuse].tombReward.First().Value;
			}
		}

		public override rambo.battle.MapObjectStats ApplyBoostSkillEffects(SkillDef skill, int power)
		{
			return null;
		}

		public void Collect()
		{
			// The command is called without any tomb id.
			_sharedLogic.Commands.CollectHeroTombs();
		}
	}
}
