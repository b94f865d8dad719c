/*
 * Reports how full a resource storage is and republishes fill changes from its map location as an
 * event. The constructor subscribes to FilledChanged and Dispose unsubscribes before base
 * disposal, so the two must stay paired.
 */
using System.Linq;
using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class ResStorageModel : ResStorageBaseModel<ResourceStorageDef, ResourceStorageLevelDef>
    {
        public ResStorageModel(MapItem item, ResourceStorageDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            _mapItemLocation.FilledChanged += OnFilledChanged;
        }

        public event System.Action<float> StorageFilledChanged;

        public float GetFilledStatus()
        {
            // Reads the fill for only the first resource key of the current level's capacity, even
            // when the storage holds several resources.
            return _mapItemLocation.GetFilled(LevelDef.capacity.Keys.FirstOrDefault());
        }

        private void OnFilledChanged()
        {
            if (StorageFilledChanged != null) StorageFilledChanged(GetFilledStatus());
        }


        public override void Dispose()
        {
            _mapItemLocation.FilledChanged -= OnFilledChanged;
            base.Dispose();
        }
    }
}
