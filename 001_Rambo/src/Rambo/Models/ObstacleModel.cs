/*
 * Map item model for obstacles whose prefab and name ids may contain a {terrainType} placeholder,
 * which is replaced with the map's current terrain type. Clearing goes to the shared logic's
 * ClearObstacle command, and boost skills yield no stats.
 */
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;

namespace Rambo.Models
{
	public class ObstacleModel : MapItemModel<ObstacleDef, ObstacleLevelDef>
	{
        private const string _terrainTypePlaceholder = "{terrainType}";

        public ObstacleModel(MapItem item, ObstacleDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		/// <summary>
		/// Returns null, so boost skills have no effect on obstacles.
		/// </summary>
		public override rambo.battle.MapObjectStats ApplyBoostSkillEffects(rambo.battle.skills.SkillDef skill, int power)
		{
			return null;
		}

        public void Clear(bool spendReal)
		{
			_sharedLogic.Commands.ClearObstacle(ItemId, spendReal);
		}

        /// <summary>
        /// Replaces every occurrence of the placeholder: prefab "rock_{terrainType}" with terrain
        /// "desert" gives "rock_desert", and an id without the placeholder comes back unchanged.
        /// </summary>
        public static string GetModifiedPrefabId(string prefabId, string terrainType)
        {
            prefabId = prefabId.Replace(_terrainTypePlaceholder, terrainType);
            return prefabId;
        }

        public override string GetPrefabId()
        {
            string prefabId = base.GetPrefabId();
            return GetModifiedPrefabId(prefabId, _dataCenter.MapModel.GetTerrainType());
        }

        /// <summary>
        /// Returns an empty string when there is no def; otherwise the name id, with the terrain
        /// filled in, is looked up through Locale.TryGet.
        /// </summary>
        public override string GetObjectNameText()
        {
            if (MapItemDef == null)
            {
                return string.Empty;
            }

            string nameId = MapItemDef.name;
            string terrainType = _dataCenter.MapModel.GetTerrainType();
            nameId = nameId.Replace(_terrainTypePlaceholder, terrainType);
            return Elravan.Locale.Locale.TryGet(nameId);
        }
	}
}
