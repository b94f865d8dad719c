/*
 * Map item model for a clan locked area that moves up through its defined levels. Upgrade sends
 * the cost through the map item location's purchasing flow and then applies the base-class
 * upgrade.
 */
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server;
using Rambo.Gui;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class ClanLockedAreaModel : MapItemModel<LockedAreaDef, LockedAreaLevelDef>
    {
        public ClanLockedAreaModel(MapItem item, LockedAreaDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
            ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler,
            obstaclesController, dataCenter)
        {
        }

        public void Upgrade(GuiManager guiManager)
        {
            // The callback ignores its enough and builders arguments and upgrades as soon as it
            // runs.
            _mapItemLocation.ProcessPurchasing(GetUpgradeCost(), true, guiManager, (enough, builders) =>
            {
                Upgrade(false, false);
            });
        }

        public override bool CanUpgrade(bool checkEnoughResources = true)
        {
            // Example: with three levels defined, Level 0 and 1 can upgrade, and Level 2 cannot.
            if (Level + 1 < Def.levels.Length) //обычный апргейд, до полной кулдатуры 
            {
                return true;
            }

            return false;
        }
    }
}
