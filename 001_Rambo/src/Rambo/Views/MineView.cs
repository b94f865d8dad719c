/*
 * Controls a mine on the map. Its menu has only an Info button, and while the mine is selected a
 * damage zone ring is drawn from the model's minimum range to its maximum range, then removed when
 * deselected.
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
    public class MineView : MapItemView<MineModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, global::UnityEngine.Events.UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, OnInfoViewed);
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            if (IsThisSelected)
                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
            else
                DestroyEffect(EffectType.DamageZone);
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var circleRange = effectObject.GetComponent<CircleRange>();
            circleRange.SetRange(_model.MinRange, _model.MaxRange);
        }
    }
}
