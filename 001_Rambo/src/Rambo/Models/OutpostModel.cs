/*
 * Declares outposts as map items typed by OutpostDef and MapItemLevelDef. The constructor passes
 * all its arguments unchanged to the MapItemModel base and adds no behaviour.
 */
using Rambo.SharedLogic;
using Elravan.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class OutpostModel : MapItemModel<OutpostDef, MapItemLevelDef>
    {
        public OutpostModel(MapItem item, OutpostDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter) { }
    }
}
