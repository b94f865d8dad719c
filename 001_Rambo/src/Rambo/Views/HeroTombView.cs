/*
 * Controls a hero tomb on the map. Clicking it collects the tomb through the model, and Destroy
 * plays the resource grab effects for the tomb's real reward, hides the tomb and calls the base
 * Destroy later through a timer of 2.
 */
using UnityEngine;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Views.Common;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Audio;
using Rambo.Views.Behaviours;
using rambo;

namespace Rambo.Views {
    public class HeroTombView : MapItemView<HeroTombModel> {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons) { /*do nothing*/ }

        public override void OnPointerClick(UnityEngine.EventSystems.BaseEventData eventData)
        {
            base.OnPointerClick(eventData);
            _model.Collect();
        }

        public override void Destroy() 
        {
            // The grab effect is detached from this object so it stays visible after the tomb is
            // hidden.
            CreateEffect(EffectType.GrabResource, go => go.transform.SetParent(null));
            CreateEffect(EffectType.GrabResourceGui, go => ResourceEffectsController.PlayGrabResourceGuiEffect(go, "real", _model.RealReward));
            this.gameObject.SetActive(false);
            Elravan.Common.Timer.Create(2, base.Destroy);            
        }
    }
}
