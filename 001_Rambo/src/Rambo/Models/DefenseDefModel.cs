using lanvetor.rambo.defData;
using Rambo.Utils;
using rambo.battle;

namespace Rambo.Models
{
	/// <summary>
	/// The reach and damage of a defence building read from its definition alone, at its first
	/// level, for a building that is not on the map yet (the one being bought).
	/// </summary>
	public class DefenseDefModel : IDefenseModel
	{
		private readonly MapItemDef _def;

		public DefenseDefModel(MapItemDef def)
		{
			_def = def;
		}

		public int MinRange
		{
			get { return _def is TowerDef ? ((TowerDef) _def).minRange : 0; }
		}

		public int MaxRange
		{
			get { return _def is TowerDef ? ((TowerDef) _def).maxRange : ((MineDef) _def).triggerRange; }
		}

		/// <summary>
		/// Towers as their models count it (rocket launchers by the burst); a mine deals its damage
		/// once.
		/// </summary>
		public float CalculateDPS(MapObjectStats skillModifiers = null)
		{
			var rocketLevel = _def.levels[0] as RocketLauncherLevelDef;
			if (rocketLevel != null)
				return DefTools.CalculateDPS(rocketLevel.damage, rocketLevel.burst, ((TowerDef) _def).attackTime, ((RocketLauncherDef) _def).burstReload, skillModifiers);

			var towerLevel = _def.levels[0] as TowerLevelDef;
			if (towerLevel != null)
				return DefTools.CalculateDPS(towerLevel.damage, ((TowerDef) _def).attackTime, skillModifiers);

			var damage = ((MineLevelDef) _def.levels[0]).damage;
			return damage + (skillModifiers == null ? 0 : (int) (damage * skillModifiers.damage / 100d));
		}
	}
}
