/*
 * Map item model for supply items that adds nothing of its own; the constructor passes every
 * argument to MapItemModel with MapItemLevelDef as the level type.
 */
using Elravan.Common;
using Elravan.Locale;
using rambo.battle;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Utils;

namespace Rambo.Models
{
	public class SupplyMapItemModel : MapItemModel<SupplyMapItemDef, MapItemLevelDef>
	{
		public SupplyMapItemModel(MapItem item, SupplyMapItemDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}
	}

}
