using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Airport: on the player's own base, idle or running a contract, it offers its contract table.
    /// </summary>
    public class AirportView : MapItemView<AirportModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            if ((_model.State.IsIdle() || _model.State.stateId == "processing") && _dataCenter.MapModel.IsPrimaryOwnedMap())
                buttons.Add(CanvasButtonType.Contracts, OnContracts);
        }

        private void OnContracts()
        {
            _guiManager.Show<ScreenContracts>().Init(_model);
        }
    }
}
