using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Academy: on the player's own base, idle or researching, it offers the research dialog.
    /// </summary>
    public class AcademyView : MapItemView<AcademyModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            if ((_model.State.IsIdle() || _model.State.stateId == AcademyModel.ResearchState) && _dataCenter.MapModel.IsPrimaryOwnedMap())
                buttons.Add(CanvasButtonType.Research, OnResearch);
        }

        private void OnResearch()
        {
            _guiManager.Show<ResearchDialog>().Init();
        }
    }
}
