using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Views;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views.Preview
{
    /// <summary>
    /// Makes the read-only views of another player's base: each model type gets its preview
    /// (defence buildings show their range, mines and hero places theirs), other items the common
    /// preview; each view shows the damage state the factory method gives for its model.
    /// </summary>
    public class PreviewFactory : IMapItemViewFactory
    {
        /// <summary>
        /// Looked up by the exact runtime type of the model; unlisted types get CommonItemPreview.
        /// </summary>
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>
        {
            {typeof (HeadquartersModel), typeof (HeadquartersPreview)},
            {typeof (SniperTowerModel), typeof (SniperTowerPreview)},
            {typeof (RocketLauncherModel), typeof (SniperTowerPreview)},
            {typeof (TimeTowerModel), typeof (SniperTowerPreview)},
            {typeof (AcidGunModel), typeof (SniperTowerPreview)},
            {typeof (MineModel), typeof (MinePreview)},
            {typeof (HeroPlaceModel), typeof (HeroPlacePreview)},
            {typeof (ObstacleModel), typeof (ObstaclePreview)},
            {typeof (DeployTransportModel), typeof (DeployTransportPreview)},
        };

        private readonly DataCenter _dataCenter;
        private readonly GuiManager _guiManager;
        private readonly Func<IMapItemModel, IDamageStateProxy> _damageFactoryMethod;

        public PreviewFactory(DataCenter dataCenter, GuiManager guiManager, Func<IMapItemModel, IDamageStateProxy> damageFactoryMethod)
        {
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _damageFactoryMethod = damageFactoryMethod;
        }

        public IMapItemView Create(GameObject parent, IMapItemModel model)
        {
            Type viewType;
            if (!_map.TryGetValue(model.GetType(), out viewType))
            {
                viewType = typeof (CommonItemPreview);
            }

            // A preview is never moved or swapped and needs no ticks of its own.
            var view = (IMapItemView) parent.AddComponent(viewType);
            view.Init(model, null, _dataCenter, _guiManager, false, _damageFactoryMethod(model));
            // The parent goes on the Interactive layer so it can be selected.
            parent.layer = LayerMask.NameToLayer("Interactive");
            return view;
        }
    }
}
