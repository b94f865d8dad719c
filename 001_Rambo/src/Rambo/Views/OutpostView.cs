/*
 * Controls an outpost on the map. Its menu is limited to a single Info button.
 */
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views
{
    public class OutpostView : MapItemView<OutpostModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, global::UnityEngine.Events.UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, OnInfoViewed);
        }
    }
}
